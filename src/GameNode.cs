/// <summary>
/// Points of the game where gift packs may show; packs.xml names its nodes with these names.
/// </summary>
public enum GameNode
{
    NewUser,
    EnterGame,
    StartFighting,
    EndFighting,
    EnterShop,
    EndNewTrain,
    ExitGame,
    BackToMain,
    MainRoleGift,
    MainPetGift,
    MainTimeGift
}
