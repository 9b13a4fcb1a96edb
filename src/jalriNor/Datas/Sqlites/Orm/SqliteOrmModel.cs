using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Data.Sqlite;
using UnityEngine;
using jalriNor.Datas.Sqlites.Orm.Attributes;

namespace jalriNor.Datas.Sqlites.Orm
{
    /// <summary>
    /// A SQLite database under Application.persistentDataPath with one table per row class, named
    /// after the class. Opening it runs the generator, so the config tables are always current.
    /// </summary>
    public abstract class SqliteOrmModel
    {
        private readonly SqliteConnection connection;

        protected SqliteOrmModel()
        {
            var path = Path.Combine(Application.persistentDataPath, GetDbName());
            connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path }.ToString());
            connection.Open();
            NewGenerator().Generate(connection);
        }

        protected abstract string GetDbName();

        protected abstract Generator NewGenerator();

        /// <summary>The rows read so far, by row class: one object per row, shared by every caller.</summary>
        private readonly Dictionary<Type, object> rows = new Dictionary<Type, object>();

        /// <summary>
        /// Every row of T's table, in the order the rows were added. The table is read once; later
        /// calls give the same row objects (in a new list), so a change made on a row is seen by
        /// every holder and counts in the file once it is written back with Update.
        /// </summary>
        public List<T> SelectAll<T>() where T : new()
        {
            object read;
            if (rows.TryGetValue(typeof(T), out read))
                return new List<T>((List<T>)read);
            var table = Table.Of(typeof(T));
            var list = new List<T>();
            using (var command = Table.Command(connection, table.selectSql, null, null))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    object row = new T();
                    for (int i = 0; i < table.columns.Count; i++)
                    {
                        table.Set(row, table.columns[i], reader.GetValue(i));
                    }
                    list.Add((T)row);
                }
            }
            rows[typeof(T)] = list;
            return new List<T>(list);
        }

        /// <summary>
        /// Writes every column of the row with the same key.
        /// </summary>
        public void Update<T>(T row)
        {
            var table = Table.Of(typeof(T));
            Table.Execute(connection, table.updateSql, table, row);
        }
    }

    /// <summary>
    /// The columns of one row class (its public fields), found by reflection, and the SQL built
    /// from them. Values always go in as parameters.
    /// </summary>
    internal class Table
    {
        private static readonly Dictionary<Type, Table> cache = new Dictionary<Type, Table>();

        public readonly List<FieldInfo> columns = new List<FieldInfo>();
        public readonly string createSql;
        public readonly string upsertSql;
        public readonly string updateSql;
        public readonly string selectSql;

        public static Table Of(Type type)
        {
            Table table;
            if (!cache.TryGetValue(type, out table))
            {
                table = new Table(type);
                cache[type] = table;
            }
            return table;
        }

        private Table(Type type)
        {
            string key = null;
            var upgrades = new List<string>();
            foreach (var m in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                var attr = m.GetCustomAttribute<ColumnAttribute>();
                columns.Add(m);
                if (attr != null && attr.IsPrimaryKey)
                {
                    key = m.Name;
                }
                else if (attr != null && attr.Upgrade)
                {
                    upgrades.Add(string.Format("\"{0}\"=excluded.\"{0}\"", m.Name));
                }
            }
            var names = string.Join(",", columns.Select(m => "\"" + m.Name + "\""));
            var defs = columns.Select(m => string.Format("\"{0}\" {1}{2}", m.Name, SqlType(m.FieldType), m.Name == key ? " PRIMARY KEY" : ""));
            createSql = string.Format("CREATE TABLE IF NOT EXISTS \"{0}\" ({1})", type.Name, string.Join(",", defs));
            upsertSql = string.Format("INSERT INTO \"{0}\" ({1}) VALUES ({2}) ON CONFLICT(\"{3}\") DO {4}", type.Name, names,
                string.Join(",", columns.Select(m => "@" + m.Name)), key,
                upgrades.Count > 0 ? "UPDATE SET " + string.Join(",", upgrades) : "NOTHING");
            updateSql = string.Format("UPDATE \"{0}\" SET {1} WHERE \"{2}\"=@{2}", type.Name,
                string.Join(",", columns.Where(m => m.Name != key).Select(m => string.Format("\"{0}\"=@{0}", m.Name))), key);
            selectSql = string.Format("SELECT {0} FROM \"{1}\" ORDER BY rowid", names, type.Name);
        }

        private static string SqlType(Type t)
        {
            if (t == typeof(string)) return "TEXT";
            if (t == typeof(float) || t == typeof(double)) return "REAL";
            return "INTEGER";
        }

        public void Set(object row, FieldInfo m, object value)
        {
            m.SetValue(row, value is DBNull ? null : Convert.ChangeType(value, m.FieldType));
        }

        /// <summary>
        /// A command for sql; with a row, every column of it is bound as @name.
        /// </summary>
        public static SqliteCommand Command(SqliteConnection connection, string sql, Table table, object row)
        {
            var command = connection.CreateCommand();
            command.CommandText = sql;
            if (row != null)
            {
                foreach (var m in table.columns)
                {
                    command.Parameters.AddWithValue("@" + m.Name, m.GetValue(row) ?? DBNull.Value);
                }
            }
            return command;
        }

        public static void Execute(SqliteConnection connection, string sql, Table table = null, object row = null)
        {
            using (var command = Command(connection, sql, table, row))
            {
                command.ExecuteNonQuery();
            }
        }
    }
}
