using System.Collections;
using System.Collections.Generic;
using Microsoft.Data.Sqlite;

namespace jalriNor.Datas.Sqlites.Orm
{
    /// <summary>
    /// The row classes of a database with their config rows. Generate creates a missing table and
    /// fills it; in an existing table it adds the rows it lacks and refreshes the Upgrade columns
    /// of the others, so their player-state columns keep their values.
    /// </summary>
    public abstract class Generator
    {
        private readonly List<IList> tables = new List<IList>();

        /// <summary>
        /// Adds the table of row class T; its rows keep the order given.
        /// </summary>
        protected void AddTable<T>(params T[] rows)
        {
            tables.Add(new List<T>(rows));
        }

        public void Generate(SqliteConnection connection)
        {
            Table.Execute(connection, "BEGIN");
            for (int i = 0; i < tables.Count; i++)
            {
                var table = Table.Of(tables[i].GetType().GetGenericArguments()[0]);
                Table.Execute(connection, table.createSql);
                foreach (object row in tables[i])
                {
                    Table.Execute(connection, table.upsertSql, table, row);
                }
            }
            Table.Execute(connection, "COMMIT");
        }
    }
}
