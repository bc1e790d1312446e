/*
 * Base for data-table rows. It parses a tab-separated line into an integer id from the first
 * column and an asset name from the second; further columns are ignored.
 */
using GameFramework.DataTable;

namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 数据表行：编号、资源名
    /// </summary>
    public abstract class DataRowBase : IDataRow
    {
        public int Id { get; private set; }

        public string AssetName { get; private set; }

        public bool ParseDataRow(string dataRowString, object userData)
        {
            string[] columns = dataRowString.Split('\t');
            // Returns false and leaves Id and AssetName unchanged when there are fewer than two
            // columns or the id is not a number. For example, "12\tFx_Hit" gives Id 12 and
            // AssetName Fx_Hit.
            if (columns.Length < 2 || !int.TryParse(columns[0], out int id))
            {
                return false;
            }

            Id = id;
            AssetName = columns[1];
            return true;
        }
    }
}
