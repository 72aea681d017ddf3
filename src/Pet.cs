/*
 * Drives a pet that follows the player character. Update runs a per-frame state machine that picks
 * and loops animation clips for the current PetState, and FixedUpdate moves the pet beside the
 * character during a stage and destroys it once the stage is left. States change through
 * ChangeState, called by the handlers that OnEnable subscribes to SimDriving events and OnDisable
 * removes. One-shot clips (Turn on revive, LeaveOut on hide) are watched through curAnimName,
 * playAnimName and the callback cb, which AnimEndFunction fires when the clip stops. Several
 * timers and flags are static, so every Pet instance shares them.
 */
using UnityEngine;

public class Pet : MonoBehaviour
{
    //宠物的动作状态，状态机
    public enum PetState { PetIdle, PetRun, PetIn, PetOut, PetRevive, PetLeft, PetRight, PetJump, PetShow, PetShowIn, };    //宠物动作状态
    /// <summary>
    /// Overwritten by reset with petInfo.HP, or 1 when petInfo is null; Coroutine_Die lowers it
    /// before testing it.
    /// </summary>
    public int HP = 1;                      //宠物生命的上限
    public Vector3 idlePos = new Vector3(0f, -0.35f, 0f);      //宠物正常的位置
    public Vector3 runPos = new Vector3(0f, -0.42f, 0f);       //宠物进入接近人物状态时的位置

    int index;      //宠物的序号（编号）
    int level;      //宠物的等级
    /// <summary>
    /// Set only by the Turn callback in Coroutine_Die once HP has reached 0; EnterGame clears it.
    /// </summary>
    public bool die;            //判断是否死亡
    string Event_ReviveEffect = "Event_ReviveEffect";   //宠物复活需要的特效名
    public PetInfo petInfo;     //宠物配置文件，其中有宠物的速度，类型，生命值等等
    public PetState curState;   //宠物的状态

    string animName = "Idle";   //动作名
    public Animation anim;      //宠物的动作
    public GameObject Model;    //宠物的模型
    public GameObject Shadow;   //宠物的影子

    /// <summary>
    /// Stays true until the first FixedUpdate inside a stage detaches the pet from its parent; once
    /// false, leaving the stage while still parentless destroys the pet.
    /// </summary>
    bool frist = true;      //第一次进入关卡

    /// <summary>
    /// Static, so it is shared by every pet; while true, Update pins the model to a fixed offset
    /// and rotation on each frame.
    /// </summary>
    public static bool isfristShow; //第一次宠物摄影的动作播放有所不同
    private float Timer1;   //计时器：一个动作播放的时间
    /// <summary>
    /// Static and shared by every pet: seconds spent in the current PetShow clip, zeroed by
    /// OnEnable, by ChangeState(PetShowIn) and on each clip switch.
    /// </summary>
    public static float Timer2; //计时器：另一个动作播放的时间
    private float Timer3;   //计时器：还是另一个动作播放的时间

    public static bool isfristPetShowIn = true;    //第一次进入宠物摄影
    /// <summary>
    /// Static; it starts as ShowIn, so the first PetShow cycle waits one ShowIn length before
    /// choosing a clip.
    /// </summary>
    public static string animName2 = "ShowIn"; //宠物动作名：ShowIn
    [SerializeField]
    private AudioClip customClip;       //宠物自定义音效
    [SerializeField]
    private GameObject[] CustomHideObjs;    //自定义需要隐藏的物品
    /// <summary>
    /// While 0, the next PetShow pick plays IdleCustom, if that clip exists, before any random
    /// choice; only OnHide sets it back to 0.
    /// </summary>
    private int showNum;        //动作播放的次数

    /// <summary>
    /// Clip watched by AnimEndFunction; empty means nothing is watched and the callback cannot
    /// fire.
    /// </summary>
    string curAnimName = string.Empty;      //宠物的动作
    string playAnimName = string.Empty;     //再播放一个名为playAnimName的动作，或者直接播放动作，如果动作不存在则播放curAnimName动作
    /// <summary>
    /// Run by AnimEndFunction when the watched clip stops; set by Coroutine_Die and OnHide, it
    /// stays assigned afterwards but fires again only after curAnimName is armed anew.
    /// </summary>
    System.Action cb;               //播放动画


    void Start()
    {

    }

    #region unity update
    void Update()
    {
        // Runs before the state switch, so a finished Turn or LeaveOut is seen and its callback
        // can change state before the PetRevive branch below restarts Turn.
        AnimEndFunction();      //播放动作结束之后的函数构成id判断分支

        //根据当前宠物的状态
        switch (curState)
        {
            case PetState.PetIdle:              //情况一（空闲）：
                Timer1 += Time.deltaTime;       //计时器叠加

                // The indexer gives the clip's length in seconds; once Timer1 reaches it, one loop
                // of the clip is done and the next clip is chosen.
                if (Timer1 >= anim[animName].length)    //如果此时计时器的数值大于或等于一个动作的时间，一个宠物动作只有一个循环
                {
                    //判断动作名是不是Idle
                    if (animName != "Idle")     //如果宠物动作不是Idle
                    {
                        // After a variant the next pick is always plain Idle, so two variants
                        // never play back to back.
                        animName = "Idle";      //宠物动作名改为Idle
                        Timer1 = 0f;            //计时器重置
                    }
                    else
                    {
                        //动作为Idle时，可能产生随机数
                        int iRandomAnim = Random.Range(0, 10);      //生成10以内的随机数
                        // Random.Range on ints excludes the upper bound, giving 0 to 9: 0–1 plays
                        // Idle02 (2 in 10), 2–3 Idle01 (2 in 10), 4–9 Idle (6 in 10).
                        if (iRandomAnim <= 1)                       //随机数小于等于1时
                        {
                            animName = "Idle02";                    //宠物动作名改为Idle02
                        }
                        else if (iRandomAnim <= 3)                  //随机数大于1，小于等于3时
                        {
                            animName = "Idle01";                    //宠物动作名改为Idle01
                        }
                        else
                        {
                            animName = "Idle";                      //宠物动作名改为Idle
                        }
                        Timer1 = 0f;                                //计时器重置
                    }
                    anim.CrossFade(animName);                       //动作播放
                    Timer1 = 0f;                                    //计时器重置
                }

                // Only the PetShow IdleCustom picks show these objects; each of the other states
                // hides them on every frame.
                foreach (var Obj in CustomHideObjs)     //遍历需要隐藏的物品
                {
                    Obj.gameObject.SetActive(false);    //物品隐藏
                }
                break;

            case PetState.PetRun:                       //情况二（奔跑）：
                if (!anim.IsPlaying("Run"))             //如果没在播放Run
                {
                    anim.CrossFade("Run");              //播放Run动画
                }
                foreach (var Obj in CustomHideObjs)     //遍历需要隐藏的物品
                {
                    Obj.gameObject.SetActive(false);    //物品隐藏
                }
                break;

            case PetState.PetIn:                        //情况三（进入）：
                // ChangeState(PetIn) plays no clip, so this branch moves on as soon as JumpIn is
                // not playing, writing curState directly and starting Run here instead of through
                // ChangeState.
                if (!anim.IsPlaying("JumpIn"))          //如果没在播放JumpIn
                {
                    anim.CrossFade("Run");              //播放Run动画
                    curState = PetState.PetRun;         //切换成奔跑状态
                }
                foreach (var Obj in CustomHideObjs)     //遍历需要隐藏的物品
                {
                    Obj.gameObject.SetActive(false);    //物品隐藏
                }
                break;

            case PetState.PetOut:                       //情况四（死亡）：
                foreach (var Obj in CustomHideObjs)     //遍历需要隐藏的物品
                {
                    Obj.gameObject.SetActive(false);    //物品隐藏
                }
                break;

            case PetState.PetRevive:                    //情况五（复活）：
                foreach (var Obj in CustomHideObjs)     //遍历需要隐藏的物品
                {
                    Obj.gameObject.SetActive(false);    //物品隐藏
                }
                // Keeps Turn running while reviving; the state is left only through cb, which
                // AnimEndFunction runs when Turn stops.
                if (!anim.IsPlaying("Turn"))            //如果没在播放Turn
                {
                    anim.CrossFade("Turn");             //播放Turn动画
                }
                break;
            case PetState.PetJump:                      //情况六（跳跃）：
                foreach (var Obj in CustomHideObjs)     //遍历需要隐藏的物品
                {
                    Obj.gameObject.SetActive(false);    //物品隐藏
                }
                // ChangeState already faded Jump in; when it is no longer playing, the state drops
                // back to PetRun by a direct write and the Run branch fades Run in on a later
                // frame. Left and Right below follow the same pattern.
                if (!anim.IsPlaying("Jump"))            //如果没在播放Jump
                {
                    anim.CrossFade("Jump");             //播放Jump动画
                    curState = PetState.PetRun;         //切换成奔跑状态
                }
                break;
            case PetState.PetLeft:                      //情况七（左）：
                foreach (var Obj in CustomHideObjs)     //遍历需要隐藏的物品
                {
                    Obj.gameObject.SetActive(false);    //物品隐藏
                }
                if (!anim.IsPlaying("Left"))            //如果没在播放Left
                {
                    anim.CrossFade("Left");             //播放Left动画
                    curState = PetState.PetRun;         //切换成奔跑状态
                }
                break;
            case PetState.PetRight:                     //情况八（右）：
                foreach (var Obj in CustomHideObjs)     //遍历需要隐藏的物品
                {
                    Obj.gameObject.SetActive(false);    //物品隐藏
                }
                if (!anim.IsPlaying("Right"))           //如果没在播放Right
                {
                    anim.CrossFade("Right");            //播放Right动画
                    curState = PetState.PetRun;         //切换成奔跑状态
                }
                break;
            case PetState.PetShow:                      //情况九（宠物摄影的具体动作）：
                Timer2 += Time.deltaTime;               //计时器叠加

                // Same clip-length timing as the idle branch, but with the static Timer2 and
                // animName2.
                if (Timer2 >= anim[animName2].length)    //如果此时计时器的数值大于或等于一个动作的时间，一个宠物动作只有一个循环
                {
                    //生成已经定好的几种动作，根据showNum和animName2，如果现在的时间已经播放到循环结束了
                    if (showNum == 0 && anim.GetClip("IdleCustom"))//这个动作的序号是0，动作存在
                    {
                        foreach (var Obj in CustomHideObjs)     //遍历需要隐藏的物品
                        {
                            Obj.gameObject.SetActive(true);    //物品显示
                        }
                        animName2 = "IdleCustom";               //宠物动作名改为IdleCustom
                        if (customClip != null)                 //如果上面自定义的音效不为空
                        {
                            // The sound plays only when a clip has been assigned in the inspector.
                            SoundMgr.Instance.PlayReplaceableOneTimeAudioClip(customClip, true);//播放上面自定义音效
                        }
                        // Raising showNum means IdleCustom is forced only on the first pick after
                        // OnHide; later picks are random.
                        showNum++;                              //动作序号加1
                    }
                    else
                    {
                        //动作为Show时，可能产生随机数，以下代码同前
                        int iRandomAnim = Random.Range(0, 10);
                        // Of 0–9: 0–2 plays ShowIdle (3 in 10); 8–9 plays IdleCustom with the
                        // objects shown and the sound played when that clip exists (2 in 10); the
                        // rest play Idle with the objects hidden.
                        if (iRandomAnim <= 2)
                        {
                            animName2 = "ShowIdle";
                        }
                        else
                        {
                            animName2 = "Idle";
                            foreach (var Obj in CustomHideObjs)
                            {
                                Obj.gameObject.SetActive(false);
                            }
                            if (iRandomAnim >= 8 && anim.GetClip("IdleCustom"))
                            {
                                foreach (var Obj in CustomHideObjs)
                                {
                                    Obj.gameObject.SetActive(true);
                                }
                                animName2 = "IdleCustom";
                                if (customClip != null)
                                {
                                    SoundMgr.Instance.PlayReplaceableOneTimeAudioClip(customClip, true);
                                }
                            }
                        }
                    }
                    Timer2 = 0f;                        //计时器重置
                    anim.CrossFade(animName2);          //播放动作
                }
                break;
            case PetState.PetShowIn:                    //情况十（进入宠物摄影）：
                foreach (var Obj in CustomHideObjs)     //遍历需要隐藏的物品
                {
                    Obj.gameObject.SetActive(false);    //物品隐藏
                }
                // Waits until ShowIn is really playing, then enters PetShow by a direct write, so
                // ChangeState's ShowIdle fade is skipped and the first random pick comes one
                // ShowIn length later.
                if (anim.IsPlaying("ShowIn") == true)   //如果正在播放动作ShowIn
                {
                    Timer2 = 0;                         //计时器重置
                    animName2 = "ShowIn";               //动作改成ShowIn
                    curState = PetState.PetShow;        //切换成PetShow状态
                }
                break;
        }

        if (isfristShow)    //如果isfristShow为真
        {
            Model.transform.localPosition = new Vector3(2.2f, -0.1f, 1.73f);            //宠物模型局部坐标
            Model.transform.localRotation = Quaternion.Euler(new Vector3(0, -43.6f, 0));    //宠物模型的旋转角度
        }

        //如果允许显示宠物和角色且不在关卡中，则isfristShow为假并重置模型位置
        if (SimDriving.isShowPet && SimDriving.isShowAvatar && (SceneManager.IsInStage == false))
        {
            // In menus with both pet and avatar shown, the first-show offset is cleared and the
            // model goes back to its parent's origin on each frame.
            isfristShow = false;
            Model.transform.localPosition = Vector3.zero;
            Model.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }

        //不在关卡中时转到PetIdle状态
        if (SimDriving.isShowPet && SimDriving.isShowAvatar && (SceneManager.IsInStage == false))
        {
            // Forces PetIdle on every frame outside a stage while both are shown, overriding
            // states set by events; the direct write skips ChangeState's move to idlePos.
            curState = PetState.PetIdle;
        }

        // Polled each frame, so the model and shadow follow the flying state on top of the
        // RoleFlyStart and RoleFlyEnd handlers.
        if (SimDriving.Instance.IsFlying())     //如果角色正在飞行
        {
            HidePet2();                         //不显示宠物
        }
        else                                    //没在飞行
        {
            ShowPet2();                         //现在显示宠物
        }
    }

    void FixedUpdate()
    {
        // During a stage each physics step snaps the pet's z to the character's, then moves it
        // toward a point 0.6 units beside the character in x at 10 units per second (deltaTime ×
        // 20 × 0.5); with a 0.02 s fixed step that is at most 0.2 units.
        if (SceneManager.IsInStage)             //如果现在开始玩了
        {
            if (frist)                          //如果是第一次进入关卡
            {
                gameObject.transform.parent = null;     //没有父物体
                // From here on only the following code sets the pet's position, not a parent
                // transform.
                frist = false;
            }
            //宠物的z坐标与角色保持一致
            transform.position = new Vector3(transform.position.x, transform.position.y, SimDriving.Position.z);
            //让宠物跟随角色移动，让角色移动的同时宠物也在移动
            transform.position = Vector3.MoveTowards(transform.position, SimDriving.Position + new Vector3(0.6f, 0, 0), Time.deltaTime * 20f * 0.5f);
        }
        else
        {
            if (!frist && gameObject.transform.parent == null)  //离开关卡后宠物没有父物体
            {
                // Only a pet that was detached inside a stage is destroyed; one that never entered
                // a stage keeps frist true and stays.
                Destroy(gameObject);                            //删除宠物
            }
        }
    }
    #endregion

    //改变宠物的状态
    public void setState(int stat)
    {
        // The int is cast to PetState by declaration order: 0 is PetIdle, 4 PetRevive, 9
        // PetShowIn.
        ChangeState((PetState)stat);
    }

    //宠物死亡的动画
    public void Coroutine_Die()
    {
        Debug.Log("Pet HP:" + HP);     //打印宠物生命值

        // With HP 2 it becomes 1, Turn plays and the callback returns to PetRun; with HP 1 it
        // becomes 0, Turn still plays and the callback then sets die and hides; with HP already 0
        // it becomes -1 and nothing else happens.
        HP--;                           //宠物生命值减一
        if (HP >= 0)                    //宠物生命值还有
        {
            Vector3 animPos = anim.transform.localPosition;     //记录宠物模型的位置
            // The model is shifted 0.7 left while Turn plays; the callback adds 0.7 back to the
            // captured animPos.
            animPos.x = -0.7f;                                  //改变一些位置

            anim.transform.localPosition = animPos;             //细节

            ChangeState(PetState.PetRevive);                    //切换宠物状态到PetRevive
            // Must equal the curAnimName that ChangeState(PetRevive) sets, or AnimEndFunction
            // never fires cb.
            playAnimName = "Turn";                              //宠物播放的动画名
            //调整宠物的位置
            cb = delegate()
            {
                animPos.x += 0.7f;
                anim.transform.localPosition = animPos;

                if (HP <= 0)        //如果宠物没有生命值了
                {
                    die = true;     //die设为真，宠物死亡
                    OnHide();       //宠物隐藏
                }
                else ChangeState(PetState.PetRun);
            };
        }
    }

    //播放动作结束之后的函数构成id判断分支
    public void AnimEndFunction()
    {
        //判断动作是否播放完了  
        if (string.IsNullOrEmpty(curAnimName))          //如果当前的动作名是空值
        {
            return;
        }
        // Clearing curAnimName before calling cb makes the callback run once per armed clip, even
        // though cb itself stays assigned.
        if (curAnimName == playAnimName && !anim.IsPlaying(playAnimName))   //当前动作名是播放动作名，一个动作播放完了
        {
            curAnimName = string.Empty;                 //清空当前的动作名
            if (cb != null)                             //这个函数不为空
            {
                cb();                                   //函数开始执行，播完了动作开始执行的函数
            }
        }
    }

    public void EnterGame()    //宠物进入游戏
    {
        // reset restores HP and idlePos before the object is activated again.
        reset();                            //重置以下
        die = false;                        //die为假
        OnShow();                           //显示宠物
    }

    void reset()                            //重置宠物生命值和位置
    {
        //宠物信息不为空，宠物生命值改为它自身生命值，否则为1
        if (petInfo != null)
        {
            HP = petInfo.HP;
        }
        else
        {
            HP = 1;
        }
        transform.localPosition = idlePos;  //宠物局部坐标改为初始坐标
    }

    void OnHide()                           //宠物隐藏
    {
        // ChangeState(PetOut) fades LeaveOut and arms curAnimName; when LeaveOut ends, the
        // callback deactivates the object, which runs OnDisable and detaches every event handler.
        ChangeState(PetState.PetOut);       //宠物状态改为PetOut
        playAnimName = "LeaveOut";          //播放动画LeaveOut
        //宠物消失
        cb = delegate () {
            Debug.Log("pet On Hide");
            gameObject.SetActive(false);
        };
        // The next PetShow therefore starts with IdleCustom again.
        showNum = 0;
    }

    void OnShow()                           //宠物出现
    {
        // Reactivating runs OnEnable, which resets the static show values and subscribes the
        // handlers again.
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 改变宠物的状态
    /// </summary>
    public void ChangeState(PetState state)
    {
        // Repeating the current state does nothing, so clips are not restarted and curAnimName is
        // not re-armed.
        if (curState == state)          //状态没变直接返回
        {
            return;
        }
        curState = state;               //状态赋值

        switch (curState)               //将状态分类
        {
            case PetState.PetIdle:      //宠物空闲
                transform.localPosition = idlePos;  //宠物局部坐标定格在初始坐标
                anim.CrossFade("Idle");
                break;
            case PetState.PetRun:       //宠物奔跑
                anim.CrossFade("Run");
                break;
            case PetState.PetIn:        //宠物进入
                break;
            case PetState.PetOut:       //宠物死亡
                anim.CrossFade("LeaveOut");
                // Arms AnimEndFunction so the LeaveOut callback set by OnHide can fire.
                curAnimName = "LeaveOut";
                break;
            case PetState.PetRevive:    //宠物死亡后
                // Play starts Turn at once instead of fading, and curAnimName arms the revive
                // callback.
                anim.Play("Turn");
                curAnimName = "Turn";
                break;
            case PetState.PetJump:      //宠物跳跃
                anim.CrossFade("Jump");
                break;
            case PetState.PetLeft:      //宠物往左
                anim.CrossFade("Left");
                break;
            case PetState.PetRight:     //宠物往右
                anim.CrossFade("Right");
                break;
            case PetState.PetShow:      //宠物进入宠物摄影界面
                anim.CrossFade("ShowIdle");
                break;
            case PetState.PetShowIn:
                anim.CrossFade("ShowIn");
                // Restarts the shared show timer together with the ShowIn clip.
                Timer2 = 0f;
                break;
        }
    }

    //渐变或直接播放动作
    private void CrossFadeAnimation(string animName, bool Fade = true, bool StopAll = false)
    {
        // Assigned even when animName is empty, which disarms AnimEndFunction.
        curAnimName = animName;
        if (string.IsNullOrEmpty(animName))                 //动作名为空，直接结束
        {
            return;
        }
        PlayMode playmode = StopAll ? PlayMode.StopAll : PlayMode.StopSameLayer;    //停止所有动作或只停止同层动作
        if (Fade)   //渐变播放
        {
            // The fade lasts an eighth of the clip: a 0.8 s clip fades over 0.1 s. StopAll stops
            // clips on every layer, otherwise only those on the same layer.
            anim.CrossFade(animName, anim[animName].length * 0.125f, playmode);
        }
        else
        {
            anim.Play(animName, playmode);
        }
    }

    /// <summary>
    /// Same effect as HidePet2; this form has the Params.Param signature needed to subscribe to
    /// RoleFlyStart.
    /// </summary>
    public void HidePet(Params.Param arg)  //宠物暂时隐藏
    {
        Model.SetActive(false);     //模型隐藏
        Shadow.SetActive(false);    //宠物影子隐藏
    }

    public void HidePet2()  //宠物暂时隐藏
    {
        Model.SetActive(false);         //模型隐藏
        Shadow.SetActive(false);        //宠物影子隐藏
    }

    public void ShowPet2()  //宠物显示
    {
        Model.SetActive(true);          //模型显示
        Shadow.SetActive(true);         //宠物影子显示
    }

    /// <summary>
    /// Same effect as ShowPet2, with the Params.Param signature used for RoleFlyEnd.
    /// </summary>
    public void ShowPet(Params.Param arg)  //宠物显示
    {
        Model.SetActive(true);          //模型显示
        Shadow.SetActive(true);         //宠物影子显示
    }

    public void RoleStartRun(Params.Param arg) //宠物显示并把状态改为PetIn
    {
        Shadow.SetActive(true);         //宠物影子显示
        Model.SetActive(true);          //模型显示
        ChangeState(PetState.PetIn);    //宠物状态改为PetIn
    }

    public void RoleStartJump(Params.Param arg)    //宠物跳跃
    {
        // PetIn falls through to PetRun in Update as soon as JumpIn is not playing.
        ChangeState(PetState.PetIn);    //宠物状态改为PetIn
    }

    public void RoleFalled(Params.Param arg)       //角色摔倒
    {
    }

    //角色跑进房子时隐藏宠物
    public void RoleRunHouse(Params.Param arg)
    {
        Model.SetActive(false);         //模型隐藏
        Shadow.SetActive(false);        //宠物影子隐藏
    }

    public void RoleStartPetShow(Params.Param arg)     //进入宠物摄影，宠物状态改为PetShow
    {
        ChangeState(PetState.PetShow);  //状态改为PetShow
    }

    public void RoleStartLeft(Params.Param arg)        //状态给PetLeft
    {
        ChangeState(PetState.PetLeft);
    }

    public void RoleStartRight(Params.Param arg)       //状态给PetRight
    {
        ChangeState(PetState.PetRight);
    }

    public void RoleJump(Params.Param arg)     //状态给PetJump
    {
        ChangeState(PetState.PetJump);
    }

    public void RoleStartShowIn(Params.Param arg)  //进入摄影界面宠物的动作ShowIn开始
    {
        // Runs once per enable, since OnEnable sets the flag back to true.
        if (isfristPetShowIn)
        {
            anim.CrossFade("ShowIn");       //动作ShowIn--宠物入场动画
            // Written directly, so ChangeState's ShowIdle fade does not replace ShowIn; the static
            // animName2 and Timer2 set in OnEnable make PetShow wait for ShowIn to finish.
            curState = PetState.PetShow;    //状态改为PetShow
            isfristPetShowIn = false;       //isfristPetShowIn设置为假
        }
    }

    //开始游戏时，增加一些游戏事件的监听
    void OnEnable()
    {
        // These statics are shared, so enabling any pet resets the show sequence for all of them.
        Timer2 = 0f;                    //计时器归零
        isfristPetShowIn = true;        //还是第一次进入宠物摄影
        animName2 = "ShowIn";           //动作为ShowIn
        // Without a SimDriving instance no handlers are attached, including the static
        // RoleStartPetShowIn event.
        if (SimDriving.Instance == null)
        {
            return;
        }
        //游戏事件监听
        SimDriving.Instance.RoleStartRun += RoleStartRun;
        SimDriving.Instance.RoleStartJump += RoleStartJump;
        SimDriving.Instance.RoleFalled += RoleFalled;
        SimDriving.Instance.RoleRunHouse += RoleRunHouse;
        SimDriving.Instance.RoleFlyStart += HidePet;       //开始飞的时候宠物暂时藏起来
        SimDriving.Instance.RoleFlyEnd += ShowPet;         //飞完后宠物显示出来
        SimDriving.RoleStartPetShowIn += RoleStartShowIn;   //宠物的动作ShowIn开始
        SimDriving.Instance.RoleStartLeft += RoleStartLeft;
        SimDriving.Instance.RoleStartRight += RoleStartRight;
        SimDriving.Instance.RoleStartJumpUp += RoleJump;
    }

    //禁用时移除事件监听
    void OnDisable()
    {
        // Removes exactly the handlers OnEnable added, so a disabled pet no longer reacts to
        // character events.
        if (SimDriving.Instance == null)
        {
            return;
        }
        //游戏事件监听消除
        SimDriving.Instance.RoleStartRun -= RoleStartRun;
        SimDriving.Instance.RoleStartJump -= RoleStartJump;
        SimDriving.Instance.RoleFalled -= RoleFalled;
        SimDriving.Instance.RoleRunHouse -= RoleRunHouse;
        SimDriving.Instance.RoleFlyStart -= HidePet;
        SimDriving.Instance.RoleFlyEnd -= ShowPet;
        SimDriving.RoleStartPetShowIn -= RoleStartShowIn;
        SimDriving.Instance.RoleStartLeft -= RoleStartLeft;
        SimDriving.Instance.RoleStartRight -= RoleStartRight;
        SimDriving.Instance.RoleStartJumpUp -= RoleJump;
    }
}
