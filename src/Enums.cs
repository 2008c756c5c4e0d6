/// <summary>
/// 游戏模式
/// </summary>
public enum GameMode {
    Sudoku,
    Palace4,
    Palace6,
    Palace9
}

/// <summary>
/// 游戏难度（星级）
/// </summary>
public enum GameDifficulty {
    Start1,
    Start2,
    Start3,
    Start4,
    Start5
}

/// <summary>
/// 游戏状态
/// </summary>
public enum GameState {
    menu,
    playing,
    pause,
    gameover,
    start
}

/// <summary>
/// 设备机型（按屏幕比例区分）
/// </summary>
public enum Model {
    iphone,
    ipad,
    iphoneX,
    iphone5,
    iphone6
}

/// <summary>
/// 操作模式：钢笔填数，铅笔做记号
/// </summary>
public enum OperationMode {
    pen,
    pencil
}

/// <summary>
/// 格子所在的宫
/// </summary>
public enum ThePalace {
    No1,
    No2,
    No3,
    No4,
    No5,
    No6,
    No7,
    No8,
    No9
}

/// <summary>
/// 每日挑战日期格子的状态
/// </summary>
public enum DateItemState {
    NoSign,
    YesSign,
    TodaySign,
    WillSign
}

/// <summary>
/// 商店商品
/// </summary>
public enum ItemName {
    Item1,
    Item2,
    Item3
}

/// <summary>
/// 字体类型
/// </summary>
public enum FontType {
    Chinese,
    English
}
