/*
 * A two-value choice between realtime and allview chart display.
 */
namespace DalvoDex.overlay.data
{
    public enum LiveChartViewEnum
    {
        realtime
        , allview
    }
}
