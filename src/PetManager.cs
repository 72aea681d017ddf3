/*
 * Keeps the player's owned pets as a map from pet index to level, stored through PlayerData as one
 * string, and tracks a current pet and a shown pet. LoadPetStatus must run before the other
 * members, because it creates dicPets and they read it. Adding, buying and switching check the pet
 * against ConfigPet at level 1 and then raise EventCode.ShowPet through a lazily created
 * EventDictionary; adding, buying and levelling also save the string.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;

public class PetManager
{
    const string Key_PetStatus = "PetStatus";

    static PetManager _instance;        //客户端各场景中宠物的总控制中心
    public static PetManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // Created on first access; the constructor reads the pet config from Global, which
                // must be set up by then.
                _instance = new PetManager();
            }
            return _instance;
        }
    }

    // key = petidx; value = petlevel
    public Dictionary<int, int> dicPets;    //玩家拥有宠物的字典，键是编号，值是等级

    ConfigPet configPet;        //配置宠物文件的类

    private PetManager()
    {
        configPet = Global.Instance.setupMgr.configList.configPet;
    }

    int _curPetIndex;       //当前宠物的编号
    /// <summary>
    /// 当前宠物
    /// </summary>
    public int CurPetIndex
    {
        get
        {
            // 0 counts as unset: the getter falls back to the first key dicPets yields and keeps
            // it.
            if (_curPetIndex == 0 && dicPets.Count > 0)
            {
                _curPetIndex = dicPets.Keys.First();
            }

            return _curPetIndex;
        }
        set
        {
            _curPetIndex = value;
        }
    }

    int _showPetIndex = -1;     //显示宠物的编号
    /// <summary>
    /// 当前显示的宠物
    /// </summary>
    public int ShowPetIndex
    {
        get
        {
            // -1 counts as unset and is replaced by the current pet on first read, then kept until
            // set again.
            if (_showPetIndex == -1)
            {
                _showPetIndex = CurPetIndex;
            }
            
            return _showPetIndex;
        }
        set
        {
            _showPetIndex = value;
        }
    }

    public void LoadPetStatus()     //加载宠物状态
    {
        dicPets = new Dictionary<int, int>();
        string dataStr = PlayerData.GetString(Key_PetStatus, string.Empty);
        Debugger.Log("PetData:" + dataStr);
        // checkExist is true, so when an index appears twice the first level read is kept.
        ParsePetByString(dataStr, ref dicPets, true);
    }

    public void SavePetStatus()     //缓存宠物状态
    {
        // The current index comes first, then each pet: current 3 with pets {1:1, 3:2} gives "3:1,
        // 1;3, 2;". The raw field is written, so an unset current pet is saved as 0.
        string dataStr = string.Format("{0}:", _curPetIndex);       //拥有玩家所有宠物的编号和等级的字符串，此处先存宠物编号
        foreach (var data in dicPets)       //遍历宠物字典，存所有宠物编号和等级   类似：1,1;3,1;5,1;
        {
            dataStr += string.Format("{0}, {1};", data.Key, data.Value);    //得到完整的宠物编号和等级字符串
        }

        PlayerData.SetString(Key_PetStatus, dataStr);        //存储宠物状态
    }

    public bool isOwnPet(int iPetIndex, int iPetLevel)  //判断宠物是否属于玩家
    {
        // Owning a pet at a higher level also counts as owning every lower level.
        return dicPets.ContainsKey(iPetIndex) && dicPets[iPetIndex] >= iPetLevel;       //保证宠物的编号和等级
    }

    public void AddPet(int iPetIndex)     //增加宠物
    {
        // A pet that is already current, or whose index has no level-1 config entry, is ignored; a
        // pet already owned keeps its level, and a new one starts at 1.
        if (iPetIndex == _curPetIndex)      //如果宠物编号跟当前宠物编号相同
        {
            //没有任何操作
        }
        else if (configPet.GetPetInfo(iPetIndex, 1) == null)        //如果没有这个编号的宠物
        {
            //没有任何操作
        }
        else        //其余情况
        {
            if (!dicPets.ContainsKey(iPetIndex))    //如果没有这个编号的宠物
            {
                dicPets.Add(iPetIndex, 1);      //增加这个宠物
            }
            _curPetIndex = iPetIndex;           //把这只宠物作为当前宠物
            SavePetStatus();                    //保存当前宠物的状态
            eventDict.Execute(EventCode.ShowPet);       //展示这只宠物
        }
    }

    /// <summary>
    /// 切换兔子
    /// </summary>    
    /// <param name="iPetIndex"></param>
    public void SwitchPet(int iPetIndex)    //切换兔子
    {
        // Compares with the raw field, not the ShowPetIndex property; the current pet changes only
        // if the pet is owned, and nothing is saved here.
        if (iPetIndex == _showPetIndex)      //如果宠物编号跟当前显示宠物编号相同
        {
            //DoNothing
        }
        else if (configPet.GetPetInfo(iPetIndex, 1) == null)        //如果没有这个编号的宠物
        {
            //DoNothing
        }
        else
        {
            _showPetIndex = iPetIndex;      //把这只宠物作为当前显示宠物
            
            if (isOwnPet(_showPetIndex,1))  //如果是自己的宠物，改变主体
            {
                _curPetIndex = iPetIndex;
            }
            
            eventDict.Execute(EventCode.ShowPet);       //展示这只宠物
        }
    }

    /// <summary>
    /// Same steps and rules as AddPet.
    /// </summary>
    public void BuyPet(int iPetIndex)       //购买宠物
    {
        if (iPetIndex == _curPetIndex)      //如果宠物编号跟当前宠物编号相同
        {
            //没有任何操作
        }
        else if (configPet.GetPetInfo(iPetIndex, 1) == null)        //如果没有这个编号的宠物
        {
            //没有任何操作
        }
        else        //其余情况
        {
            if (!dicPets.ContainsKey(iPetIndex))    //如果没有这个编号的宠物
            {
                dicPets.Add(iPetIndex, 1);      //增加这个宠物
            }
            _curPetIndex = iPetIndex;           //把这只宠物作为当前宠物
            SavePetStatus();                    //保存当前宠物的状态
            eventDict.Execute(EventCode.ShowPet);       //展示这只宠物
        }
    }

    public void PetLevUp(int iPetIndex)     //宠物升级
    {
        // The pet must already be owned; for an unknown index the dictionary lookup throws
        // KeyNotFoundException.
        if (configPet.IsPetAtMaxLevel(iPetIndex, dicPets[iPetIndex]) == false)    //如果没有超过最大级（ismax函数可以判断宠物是否为满级）
        {
            dicPets[iPetIndex]++;           //宠物升一级
            SavePetStatus();                //保存宠物状态
        }
    }

    public int getOwnPetLev(int iPetIndex)      //判断自己拥有宠物等级
    {
        if (dicPets.ContainsKey(iPetIndex))     //如果有宠物的编号
        {
            return dicPets[iPetIndex];      //返回宠物等级
        }
        // 0 means not owned, since owned pets start at level 1.
        return 0;
    }

    /// <summary>
    /// 取指定属性，未拥有该等级的宠物时返回空
    /// </summary>
    public PetInfo getPetInfo(int iPetIndex,int level)      //取宠物信息
    {
        // Returns config data only when the pet is owned at this level or higher.
        if(isOwnPet(iPetIndex,level) == true)
        {
            return configPet.GetPetInfo(iPetIndex, level);      //返回宠物配置文件
        }
        return null;
    }

    /// <summary>
    /// 取指定属性。
    /// </summary>
    public PetInfo GetPetInfoIgnoreOwn(int iPetIndex, int level)    //取宠物配置文件的信息
    {
        return configPet.GetPetInfo(iPetIndex, level);      //返回宠物配置文件
    }

    public PetInfo getPetInfo()     //取宠物信息
    {
        // Looks up the current pet at the level it is owned at; null when that pet is not owned.
        if (isOwnPet(CurPetIndex, 1) == true)       //如果宠物属实
        {
            return configPet.GetPetInfo(CurPetIndex, dicPets[CurPetIndex]);     //返回宠物的配置文件
        } 
        return null;
    }

    /// <summary>
    /// 展示宠物出场
    /// </summary>
    public void ShowOwnPet()        //展示现在宠物的出场
    {
        eventDict.Execute(EventCode.ChangePet);     //执行PetManager的EventCode.ChangePet
    }

    private void ParsePetByString(string data, ref Dictionary<int, int> dic, bool checkExist = false)       //解析宠物数据
    {
        if (string.IsNullOrEmpty(data))     //宠物数据为空直接返回，不执行任务
        {
            return;
        }
        // For "3:1, 1;3, 2;" this gives "3" and "1, 1;3, 2;"; the current pet becomes 3 and the
        // entries "1, 1" and "3, 2" split on commas into "1" and " 1", which int.Parse accepts
        // despite the space, giving {1:1, 3:2}.
        string[] petData = data.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);  //按冒号分割数据，去掉空项
        string dataPart = string.Empty;     //宠物列表部分
        if (petData.Length >= 2)            //数据有帧头
        {
            _curPetIndex = int.Parse(petData[0]);       //当前宠物等于编号
            dataPart = petData[1];                      //冒号后面是宠物列表
        }
        else        //如果没有帧头
        {
            // With no colon the whole string is the pet list and the current pet is left
            // unchanged.
            dataPart = petData[0];      //整个数据作为宠物列表
        }

        if (dataPart == null)       //空数据返回
        {
            return;
        }

        string[] petEntries = dataPart.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);  //把数据去掉分号分开
        foreach (string pet in petEntries)                       //遍历宠物
        {
            string[] petInfo = pet.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);  //把宠物编号和等级分开
            // Entries with fewer than two fields are skipped; a non-numeric field makes int.Parse
            // throw FormatException.
            if (petInfo.Length >= 2)                        //如果信息不够直接进入下一个循环
            {
                int petIndex = int.Parse(petInfo[0]);       //宠物编号
                int petLevel = int.Parse(petInfo[1]);       //宠物等级
                if (!checkExist)
                {
                    // Without checkExist a repeated index makes Dictionary.Add throw
                    // ArgumentException.
                    dic.Add(petIndex, petLevel);            //增加编号和等级
                }
                else if (!dic.ContainsKey(petIndex))
                {
                    dic.Add(petIndex, petLevel);
                }
            }            
        }
    }

    #region Event Dict
    EventDictionary<EventCode> mEventDict;
    public EventDictionary<EventCode> eventDict
    {
        get
        {
            if (mEventDict == null)
            {
                // Created on first use of the property, so public callers always get a dictionary.
                mEventDict = EventDictionary<EventCode>.Create();
            }
            return mEventDict;
        }
    }
    private void ExecuteEvent(EventCode code)
    {
        // The private helpers do nothing until the dictionary has been created through the
        // eventDict property.
        if (mEventDict == null)
        {
            return;
        }
        mEventDict.Execute(code);
    }
    private void RegistEvent(EventCode code, Action act)
    {
        if (mEventDict == null)
        {
            return;
        }
        mEventDict.RegistEvent(code, act);
    }
    private void RemoveEvent(EventCode code, Action act)
    {
        if (mEventDict == null)
        {
            return;
        }
        mEventDict.RemoveEvent(code, act);
    }

    public enum EventCode
    {
        ChangePet,
        ShowPet
    }
    #endregion
}
