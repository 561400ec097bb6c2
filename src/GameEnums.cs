/// <summary>
/// Game-wide enums with no behaviour, covering bullets, flight paths, levels, game and plane
/// states, items, power, skills and UI screens. Most are numbered from 0 in declaration order.
/// GoldValue, ItemType, PromotActivity and RankType start at 1, and UIState gives its 0 value two
/// extra names.
/// </summary>
public enum AdvancedBulletType
{
    Tri = 0,
    H = 1,
}

public enum CarrierPlanePaht
{
    Down = 0,
    Left = 1,
    Right = 2,
}

public enum GameLevel
{
    easy = 0,
    normal = 1,
    hard = 2,
}

public enum GameState
{
    /// <summary>
    /// Ready is 0, so an unassigned GameState field reads as Ready.
    /// </summary>
    Ready = 0,
    Running = 1,
    Pause = 2,
    LevelOver = 3,
    GameOver = 4,
    BuyPlane = 5,
    Pay = 6,
}

public enum GoldValue
{
    /// <summary>
    /// Starts at 1, so a default 0 matches no member; each value is the amount in its name divided
    /// by ten, e.g. Value30 is 3.
    /// </summary>
    Value10 = 1,
    Value20 = 2,
    Value30 = 3,
    Value40 = 4,
    Value50 = 5,
    Value60 = 6,
    Value70 = 7,
    Value80 = 8,
    Value90 = 9,
    Value100 = 10,
}

public enum ItemType
{
    /// <summary>
    /// Numbering starts at 1; a default ItemType of 0 has no name.
    /// </summary>
    Money = 1,
    Plane_J22 = 2,
    Plane_SU47 = 3,
    Plane_J20 = 4,
    Shield = 5,
    DeathWarrant = 6,
    Fission = 7,
    Health = 8,
}

public enum PATH
{
    DOWNWARD = 0,
    DOWNWARD1 = 1,
    UP_ARC = 2,
    LEFT_ARC = 3,
    RIGHT_ARC = 4,
    DOWNWARD_ROTATE = 5,
    DOWNWARD_ROTATE1 = 6,
    X_ROTATE_RIGHT = 7,
    X_ROTATE_RIGHT1 = 8,
    X_ROTATE_LEFT = 9,
    X_ROTATE_LEFT1 = 10,
    UP_S = 11,
    SCREEN_CIRCLE_RIGHT = 12,
    SCREEN_CIRCLE_LEFT = 13,
    LEFT = 14,
    RIGHT = 15,
    MIDDLE_LEFT = 16,
    MIDDLE_RIGHT = 17,
    LEFT_UP_RIGHT_DOWN = 18,
    RIGHT_UP_LEFT_DOWN = 19,
    ROW_LEFT_RIGHT = 20,
    ROW_RIGHT_LEFT = 21,
    X_ROTATE = 22,
    LEFT_ARC_UP = 23,
    RIGHT_ARC_UP = 24,
    DOWNWARD2 = 25,
    DOWNWARD3 = 26,
    DOWNWARD4 = 27,
    DOWN_ARC = 28,
    DOWN_UP_DOWN = 29,
    HELICOPTER = 30,
}

public enum PLANEPATH
{
    ABOVE = 0,
    LEfT = 1,
    LEfT1 = 2,
    RIGHT = 3,
    BELOW = 4,
    RIGHT1 = 5,
}

public enum PLANETYPE
{
    HELICOPTER = 0,
}

public enum PlaneState
{
    /// <summary>
    /// PlaneNull is 0 and is the default for an unassigned PlaneState.
    /// </summary>
    PlaneNull = 0,
    PlaneBirth = 1,
    PlaneIntoScreen = 2,
    PlaneInvincible = 3,
    PlaneWar = 4,
    PlaneDead = 5,
    PlaneDeadNull = 6,
    PlaneDeadWaitBuy = 7,
    PlaneShield = 8,
    PlaneOutScreen = 9,
}

public enum PowerType
{
    FIRETYPE_LINE = 0,
    FIRETYPE_SECTOR = 1,
    FIRST = 2,
    COMPREHENSIVE = 3,
    FIRETYPE_W = 4,
    FIRETYPE_WFULL = 5,
    FIRETYPE_M = 6,
    FIRETYPE_T = 7,
    FIRETYPE_3 = 8,
    FIRETYPE_H = 9,
    FIRETYPE_I = 10,
    FIRETYPE_IFULL = 11,
    FIRETYPE_MFULL = 12,
    /// <summary>
    /// NULL is an ordinary member with value 13, not 0; a default PowerType is FIRETYPE_LINE.
    /// </summary>
    NULL = 13,
}

public enum PromotActivity
{
    ActivityRoom = 1,
    ChooseLevel = 2,
    TeamLeader = 3,
    GetPrize = 4,
    ShopUI = 5,
}

public enum RankType
{
    Country = 1,
    Friend = 2,
    Province = 3,
    Tearm = 4,
}

public enum SkillName
{
    /// <summary>
    /// The numbers differ from SkillType for the same names: Shield is 4 here and 0 there, so
    /// converting between the two enums by value pairs the wrong skills.
    /// </summary>
    DeathWarrant = 0,
    ElectronicInterference = 1,
    Fission = 2,
    SelfHealing = 3,
    Shield = 4,
}

public enum SkillType
{
    Shield = 0,
    ElectronicInterference = 1,
    Fission = 2,
    SelfHealing = 3,
    AttributePOW = 4,
    AttributeDEX = 5,
    AttributeDEF = 6,
}

public enum SpecialBulletType
{
    W = 0,
    M = 1,
    I = 2,
    T = 3,
}

public enum UIState
{
    MainMenu = 0,
    SelectLevel = 1,
    SelectPlane = 2,
    SelectPlane1 = 3,
    Loading = 4,
    GameRun = 5,
    GamePause = 6,
    GameStore = 7,
    ScoreStatistics = 8,
    GameOver = 9,
    HighScore = 10,
    Info = 11,
    Freshman = 12,
    levelLuck = 13,
    lostPlaneLife = 14,
    lostPlaneHealth = 15,
    exit = 16,
    ad = 17,
    BuyPlaneLife = 18,
    BuyLevel = 19,
    BuySkill = 20,
    UploadScore = 21,
    help = 22,
    About = 23,
    LotteryUI = 24,
    ConfirmRevive = 25,
    TeamLeardboard = 26,
    InfinityInfo = 27,
    ActivityRooms = 28,
    QualitySetting = 29,
    /// <summary>
    /// none and Null are aliases of MainMenu with value 0; ToString on 0 may give any of the three
    /// names, and a switch cannot have case labels for more than one of them.
    /// </summary>
    none = MainMenu,
    Null = MainMenu,
}

public enum Way
{
    ordinary = 0,
    isFlower = 1,
    pingpang = 2,
}

public enum type
{
    selfheal = 0,
    fensheng = 1,
    daodan = 2,
    wudi = 3,
}
