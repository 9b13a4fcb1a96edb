using System;

namespace jalriNor.Datas.Sqlites.Orm.Attributes
{
    /// <summary>
    /// Marks how a row member is stored. Public fields are columns even without it; properties
    /// (marked Ignore) are not. Upgrade columns hold config values that a newer generator
    /// overwrites; the others hold player state and are kept.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class ColumnAttribute : Attribute
    {
        public bool IsPrimaryKey { get; set; }
        public bool Upgrade { get; set; }
        public bool Ignore { get; set; }
    }
}
