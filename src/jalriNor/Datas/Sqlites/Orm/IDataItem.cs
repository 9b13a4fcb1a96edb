namespace jalriNor.Datas.Sqlites.Orm
{
    /// <summary>
    /// A table row reached by its key; the row classes map DataId to their primary-key column.
    /// </summary>
    public interface IDataItem<TKey>
    {
        TKey DataId { get; set; }
    }
}
