namespace Valrinor.Web.Classes
{
    /// <summary>
    /// A list answer: the page asked for, its size, its rows, the row count, the query text and
    /// the chart data.
    /// </summary>
    public class DataResult<TOffset, TLimit, TRows, TTotal, TSorgu, TChart>
    {
        public TOffset offset { get; set; }
        public TLimit limit { get; set; }
        public TRows rows { get; set; }
        public TTotal total { get; set; }
        public TSorgu sorguMetni { get; set; }
        public TChart chart { get; set; }

        public DataResult(TOffset offset, TLimit limit, TRows rows, TTotal total, TSorgu sorguMetni, TChart chart)
        {
            this.offset = offset;
            this.limit = limit;
            this.rows = rows;
            this.total = total;
            this.sorguMetni = sorguMetni;
            this.chart = chart;
        }
    }
}
