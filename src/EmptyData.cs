/*
 * Pairs an integer index with a name and has no behavior.
 */
namespace GVChartControl
{
    public class EmptyData
    {
        public int      m_nIndex;
        public string   m_strName;
        public EmptyData()
        {
        }
    }
}
