/*
 * Identifies which of three live media sources an item comes from.
 */
namespace DalvoDex.overlay.data
{
    /// <summary>
    /// ライブメディア一覧
    /// </summary>
    public enum LiveMediaEnum
    {
        live2ch
        ,twitter
        ,liveNico
    }
}
