/// <summary>
/// The actions that every lesson's events carry.
/// </summary>
public enum ActionType
{
    // AnimalAround
    Over,
    Select,
    Feed,
    // EarthDefender
    AppearRubbish,
    TheLastOneRubbish,
    KingCannotJump,
    PushRubbish,
    EndGame,
    // FlowerBlossom
    NeedHelp,
    GoodJob,
    UseProp,
    EndOperateAnimation,
    Finish,
    // SpringFestival
    EndSelect,
    EndBaby,
    EndChunlian,
    EndMenshen,
    EndBianpao,
    TakeBaby,
    Fail,
    Win,
    ReStart
}
