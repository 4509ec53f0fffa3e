// Stand-in for MyGeneration dOOdads, the entity base that no package registry serves: a small
// working replacement written from its callers (the TelreRo BLL and DAL classes), with only the
// members they call. It does the real work against Firebird through FirebirdSql.Data.FirebirdClient.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using FirebirdSql.Data.FirebirdClient;

namespace MyGeneration.dOOdads
{
    /// <summary>
    /// One column's condition in a dynamic query.
    /// </summary>
    public class WhereParameter
    {
        public enum Operand { Equal }
        public enum Conj { And }

        public WhereParameter(string column)
        {
            Column = column;
        }

        public string Column { get; private set; }
        public object Value { get; set; }
        public Operand Operator { get; set; }
        public Conj Conjuction { get; set; }
    }

    /// <summary>
    /// Base of the generated Where classes; a column's parameter joins the query once it is asked for.
    /// </summary>
    public class WhereClause
    {
        internal readonly List<WhereParameter> Parameters = new List<WhereParameter>();

        protected WhereParameter Parameter(string column)
        {
            WhereParameter parameter = Parameters.Find(p => p.Column == column);
            if (parameter == null)
            {
                parameter = new WhereParameter(column);
                Parameters.Add(parameter);
            }
            return parameter;
        }
    }

    public class DynamicQuery
    {
        private readonly BusinessEntity entity;

        internal DynamicQuery(BusinessEntity entity)
        {
            this.entity = entity;
        }

        /// <summary>
        /// Loads the rows that match every Where parameter; true when any row is found.
        /// </summary>
        public bool Load()
        {
            return entity.LoadWhere(entity.WhereParameters);
        }
    }

    /// <summary>
    /// Rows of one table or view in a DataTable, with a cursor over its DefaultView: the typed
    /// properties of the generated classes read and write the current row.
    /// </summary>
    public abstract class BusinessEntity
    {
        private DataTable dataTable;
        private WhereClause where;
        // The view's rows when the cursor was last put back on the first row.
        private DataRow[] rows = new DataRow[0];
        private int index;
        private DataRow currentRow;

        public string ConnectionString { get; set; }

        /// <summary>
        /// The table or view, as the database spells it.
        /// </summary>
        protected string QuerySource { get; set; }

        /// <summary>
        /// The table's identity key column; views have none.
        /// </summary>
        protected string PrimaryKey { get; set; }

        public DataTable DataTable
        {
            get { return dataTable; }
        }

        public DataView DefaultView
        {
            get { return dataTable == null ? null : dataTable.DefaultView; }
        }

        protected DataRow DataRow
        {
            get { return currentRow; }
        }

        public int RowCount
        {
            get { return dataTable == null ? 0 : dataTable.DefaultView.Count; }
        }

        public DynamicQuery Query
        {
            get { return new DynamicQuery(this); }
        }

        internal WhereParameter[] WhereParameters
        {
            get { return where == null ? new WhereParameter[0] : where.Parameters.ToArray(); }
        }

        protected T WhereOf<T>() where T : WhereClause, new()
        {
            if (where == null)
                where = new T();
            return (T)where;
        }

        /// <summary>
        /// Sorting puts the cursor back on the first row of the sorted view.
        /// </summary>
        public string Sort
        {
            set
            {
                DefaultView.Sort = value;
                rewind();
            }
        }

        /// <summary>
        /// Filtering puts the cursor back on the first row of the filtered view.
        /// </summary>
        public string Filter
        {
            set
            {
                DefaultView.RowFilter = value;
                rewind();
            }
        }

        public bool MoveNext()
        {
            if (index + 1 >= rows.Length)
                return false;
            currentRow = rows[++index];
            return true;
        }

        public bool LoadAll()
        {
            return fill(new FbCommand("SELECT * FROM " + Quote(QuerySource)));
        }

        protected bool LoadWhere(string column, object value)
        {
            return LoadWhere(new WhereParameter(column) { Value = value });
        }

        internal bool LoadWhere(params WhereParameter[] parameters)
        {
            FbCommand command = new FbCommand();
            string sql = "SELECT * FROM " + Quote(QuerySource);
            for (int i = 0; i < parameters.Length; i++)
            {
                sql += (i == 0 ? " WHERE " : " AND ") + Quote(parameters[i].Column) + " = @w" + i;
                command.Parameters.AddWithValue("@w" + i, parameters[i].Value);
            }
            command.CommandText = sql;
            return fill(command);
        }

        protected bool LoadFromRawSql(string sql)
        {
            return fill(new FbCommand(sql));
        }

        /// <summary>
        /// Loads the rows of a selectable procedure; the keys of the list are parameter names
        /// such as "@ClassSessionID" or generated parameters, in the procedure's order.
        /// </summary>
        protected bool LoadFromSql(string procedure, ListDictionary parameters)
        {
            return fill(procedureCommand("SELECT * FROM ", procedure, parameters));
        }

        protected object LoadFromSqlScalar(string procedure, ListDictionary parameters)
        {
            return execute(procedureCommand("SELECT * FROM ", procedure, parameters), command => command.ExecuteScalar());
        }

        protected int LoadFromSqlNoExec(string procedure, ListDictionary parameters)
        {
            return execute(procedureCommand("EXECUTE PROCEDURE ", procedure, parameters), command => command.ExecuteNonQuery());
        }

        /// <summary>
        /// Adds a row, which becomes the current one; an entity that has loaded nothing yet first
        /// reads the columns of its table.
        /// </summary>
        public virtual void AddNew()
        {
            if (dataTable == null)
                LoadFromRawSql("SELECT * FROM " + Quote(QuerySource) + " WHERE 1 = 0");
            currentRow = dataTable.NewRow();
            dataTable.Rows.Add(currentRow);
        }

        public void MarkAsDeleted()
        {
            currentRow.Delete();
        }

        /// <summary>
        /// Inserts, updates and deletes the changed rows in one transaction, reads the identity
        /// keys back into new rows, then accepts the changes.
        /// </summary>
        public virtual void Save()
        {
            using (FbConnection connection = new FbConnection(ConnectionString))
            {
                connection.Open();
                using (FbTransaction transaction = connection.BeginTransaction())
                {
                    foreach (DataRow row in dataTable.Rows)
                    {
                        FbCommand command = new FbCommand(null, connection, transaction);
                        if (row.RowState == DataRowState.Added)
                        {
                            DataColumn[] columns = dataTable.Columns.Cast<DataColumn>().Where(c => !row.IsNull(c)).ToArray();
                            command.CommandText = "INSERT INTO " + Quote(QuerySource) + " (" + string.Join(", ", columns.Select(c => Quote(c.ColumnName)))
                                + ") VALUES (" + string.Join(", ", columns.Select(c => "@p" + c.Ordinal)) + ") RETURNING " + Quote(PrimaryKey);
                            foreach (DataColumn column in columns)
                                command.Parameters.AddWithValue("@p" + column.Ordinal, row[column]);
                            row[PrimaryKey] = command.ExecuteScalar();
                        }
                        else if (row.RowState == DataRowState.Modified)
                        {
                            DataColumn[] columns = dataTable.Columns.Cast<DataColumn>().Where(c => c.ColumnName != PrimaryKey).ToArray();
                            command.CommandText = "UPDATE " + Quote(QuerySource) + " SET "
                                + string.Join(", ", columns.Select(c => Quote(c.ColumnName) + " = @p" + c.Ordinal)) + " WHERE " + Quote(PrimaryKey) + " = @key";
                            foreach (DataColumn column in columns)
                                command.Parameters.AddWithValue("@p" + column.Ordinal, row[column]);
                            command.Parameters.AddWithValue("@key", row[PrimaryKey, DataRowVersion.Original]);
                            command.ExecuteNonQuery();
                        }
                        else if (row.RowState == DataRowState.Deleted)
                        {
                            command.CommandText = "DELETE FROM " + Quote(QuerySource) + " WHERE " + Quote(PrimaryKey) + " = @key";
                            command.Parameters.AddWithValue("@key", row[PrimaryKey, DataRowVersion.Original]);
                            command.ExecuteNonQuery();
                        }
                    }
                    transaction.Commit();
                }
            }
            AcceptChanges();
        }

        public void AcceptChanges()
        {
            dataTable.AcceptChanges();
        }

        public DataRowState RowState()
        {
            return currentRow.RowState;
        }

        public bool IsColumnNull(string column)
        {
            return currentRow.IsNull(column);
        }

        public void SetColumnNull(string column)
        {
            currentRow[column] = DBNull.Value;
        }

        protected T GetColumn<T>(string column)
        {
            return (T)Convert.ChangeType(currentRow[column], typeof(T));
        }

        protected void SetColumn(string column, object value)
        {
            currentRow[column] = value;
        }

        /// <summary>
        /// The string form of a column: "" for null.
        /// </summary>
        protected string GetString(string column)
        {
            return Convert.ToString(currentRow[column]);
        }

        protected void SetString(string column, string value)
        {
            currentRow[column] = string.IsNullOrEmpty(value) ? (object)DBNull.Value : value;
        }

        private static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        private FbCommand procedureCommand(string verb, string procedure, ListDictionary parameters)
        {
            FbCommand command = new FbCommand();
            List<string> names = new List<string>();
            foreach (DictionaryEntry entry in parameters)
            {
                string name = entry.Key as string ?? ((IDataParameter)entry.Key).ParameterName;
                names.Add(name);
                command.Parameters.AddWithValue(name, entry.Value);
            }
            command.CommandText = verb + procedure + "(" + string.Join(", ", names) + ")";
            return command;
        }

        private T execute<T>(FbCommand command, Func<FbCommand, T> run)
        {
            using (FbConnection connection = new FbConnection(ConnectionString))
            {
                command.Connection = connection;
                connection.Open();
                return run(command);
            }
        }

        private bool fill(FbCommand command)
        {
            using (FbConnection connection = new FbConnection(ConnectionString))
            {
                command.Connection = connection;
                dataTable = new DataTable(QuerySource);
                new FbDataAdapter(command).Fill(dataTable);
            }
            rewind();
            return RowCount > 0;
        }

        private void rewind()
        {
            rows = DefaultView.Cast<DataRowView>().Select(v => v.Row).ToArray();
            index = 0;
            currentRow = rows.FirstOrDefault();
        }
    }
}
