/*
 * Looks up a row by id in the data table registered for row type T.
 */
using GameFramework.DataTable;
namespace ThreeKingdomsZhaoyun
{
    public static class DataTableUtility
    {
        public static T GetData<T>(int id) where T : IDataRow
        {
            return GameEntry.DataTable.GetDataTable<T>().GetDataRow(id);
        }
    }
}
