/*
 * Declares a runtime environment's contract: calls to initialize, update and release it, and a
 * query for whether it is active.
 */
namespace crisp
{
  //-------------------------------------------------------------------------------
  /// <summary>
  /// 実行環境のインターフェース
  /// </summary>
  //-------------------------------------------------------------------------------
  public interface ICSCore
  {
    void Initialize();
    void Update();
    void Release();
    bool IsActive();
  }
}
