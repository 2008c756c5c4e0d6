/// <summary>
/// SDK管理器接口
/// </summary>
public interface ISDKManager {
    void Initial();
}
