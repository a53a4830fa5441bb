/// <summary>
/// 金币/心的增减方式
/// </summary>
public enum OperationMode
{
    Add,
    Subtract
}
