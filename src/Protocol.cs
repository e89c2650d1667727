/// <summary>
/// Numeric result codes and request ids; an unlisted value follows the previous one, so Login is
/// 101.
/// </summary>
public enum Error
{
    RuntimeException = -1,
    None = 0,

    success = 200,
    notFound = 404,
    unknown = 500,

    crypto = 800,
    nodata = 900,
}

public enum Protocol
{
    Test = 0,

    //유저
    AddUser = 1,

    //보안
    Downlode = 100,
    Login,

    //기능
    EquipChange = 200,
    DeckChange,
}
