/*
 * Runs commands through any ADO.NET provider factory, opening a new connection for each call and
 * disposing it before returning. ExecuteNonQuery with an item copies Output and InputOutput
 * parameter values back onto that item. ExecuteReader buffers every row into a DataTable so its
 * reader outlives the connection, and ExecuteEnumeration turns those buffered rows into items.
 * Both paths write properties through SetField, which matches names to [DbField] attributes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Reflection;

namespace GARMENIA.CommonLibrary.Data
{
    /// <summary>
    /// Data provider over plain ADO.NET: any driver's DbProviderFactory and a connection string.
    /// Each command opens its own (pooled) connection and closes it before the call returns.
    /// </summary>
    public class DbDataProvider : IDataProvider
    {
        private readonly DbProviderFactory factory;
        private readonly string connectionString;

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="factory">the driver's factory</param>
        /// <param name="connectionString">connection string of the database</param>
        public DbDataProvider(DbProviderFactory factory, string connectionString)
        {
            this.factory = factory;
            this.connectionString = connectionString;
        }
        #endregion

        #region	========== Methods ==========
        public IDbDataParameter GetIDbParameter(string name, object value, ParameterDirection direction)
        {
            DbParameter parameter = factory.CreateParameter();
            parameter.ParameterName = name;
            // A null argument is stored as DBNull.Value so it reaches the database as SQL NULL.
            parameter.Value = value ?? DBNull.Value;
            parameter.Direction = direction;
            return parameter;
        }

        public int ExecuteNonQuery(string commandText, CommandType commandType, params IDbDataParameter[] parameters)
        {
            using (DbConnection connection = Open())
            using (DbCommand command = CreateCommand(connection, commandText, commandType, parameters))
            {
                return command.ExecuteNonQuery();
            }
        }

        public int ExecuteNonQuery(string commandText, CommandType commandType, DalBase item, params IDbDataParameter[] parameters)
        {
            // The command runs first, and only then are Output and InputOutput parameters copied
            // onto the item, because execution is what fills their values.
            int count = ExecuteNonQuery(commandText, commandType, parameters);

            foreach (IDbDataParameter parameter in parameters)
            {
                // The parameter name without its leading @ picks the field, so an output "@InfoId"
                // sets the [DbField("InfoId")] property, matched without regard to case; input
                // parameters are left alone.
                if (parameter.Direction == ParameterDirection.Output || parameter.Direction == ParameterDirection.InputOutput)
                    SetField(item, parameter.ParameterName.TrimStart('@'), parameter.Value);
            }

            return count;
        }

        /// <summary>
        /// The rows are read to their end and the connection is closed before the reader is handed back,
        /// so a caller that never closes it leaves no connection open.
        /// </summary>
        public DbDataReader ExecuteReader(string commandText, CommandType commandType, CommandBehavior behavior, params IDbDataParameter[] parameters)
        {
            DataTable table = new DataTable();

            using (DbConnection connection = Open())
            using (DbCommand command = CreateCommand(connection, commandText, commandType, parameters))
            using (DbDataReader reader = command.ExecuteReader(behavior))
            {
                // Columns take the reader's names and field types, so the buffered values keep the
                // types the driver returned.
                for (int i = 0; i < reader.FieldCount; i++)
                    table.Columns.Add(reader.GetName(i), reader.GetFieldType(i));

                // One array is refilled for every row, and Rows.Add builds a new row from its
                // values, so the reuse does not overwrite earlier rows.
                object[] values = new object[reader.FieldCount];
                while (reader.Read())
                {
                    reader.GetValues(values);
                    table.Rows.Add(values);
                }
            }

            // The returned reader reads the in-memory table, not the database; with no rows it
            // simply has nothing to read.
            return table.CreateDataReader();
        }

        public void GetItemFromReader<T>(T item, IDataReader reader) where T : DalBase
        {
            // Every column of the current row goes to SetField, and a column with no matching
            // [DbField] property is ignored.
            for (int i = 0; i < reader.FieldCount; i++)
                SetField(item, reader.GetName(i), reader.GetValue(i));
        }

        public IEnumerable<T> ExecuteEnumeration<T>(string commandText, CommandType commandType, CommandBehavior behavior, params IDbDataParameter[] parameters) where T : DalBase, new()
        {
            List<T> list = new List<T>();

            using (DbDataReader reader = ExecuteReader(commandText, commandType, behavior, parameters))
            {
                while (reader.Read())
                {
                    // DataProvider is set after new T() has run the DalBase constructor, so items
                    // from this call use this provider instead of the static default.
                    T item = new T { DataProvider = this };
                    GetItemFromReader(item, reader);
                    list.Add(item);
                }
            }

            return list;
        }

        private DbConnection Open()
        {
            DbConnection connection = factory.CreateConnection();
            connection.ConnectionString = connectionString;
            connection.Open();
            return connection;
        }

        private static DbCommand CreateCommand(DbConnection connection, string commandText, CommandType commandType, IDbDataParameter[] parameters)
        {
            DbCommand command = connection.CreateCommand();
            command.CommandText = commandText;
            command.CommandType = commandType;
            // A null array passed explicitly for the params argument leaves the command without
            // parameters.
            if (parameters != null)
                command.Parameters.AddRange(parameters);
            return command;
        }

        /// <summary>
        /// Sets the item's [DbField] property of that name: DBNull becomes null, other values the property's type
        /// </summary>
        private static void SetField(DalBase item, string name, object value)
        {
            // Every property is checked, so if two properties carry the same column name, both are
            // set.
            foreach (PropertyInfo property in item.GetType().GetProperties())
            {
                DbFieldAttribute field = property.GetCustomAttribute<DbFieldAttribute>();
                if (field == null || !string.Equals(field.Name, name, StringComparison.OrdinalIgnoreCase))
                    continue;

                // Nullable types are unwrapped because Convert.ChangeType cannot target
                // Nullable<T>; for example, a long 5 from the driver for an int? property becomes
                // int 5.
                Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                // Values already of the target type pass unchanged, and a value that cannot be
                // converted makes ChangeType throw.
                if (value == DBNull.Value)
                    value = null;
                else if (!type.IsInstanceOfType(value))
                    value = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                property.SetValue(item, value);
            }
        }
        #endregion
    }
}
