using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace GARMENIA.CommonLibrary.Data
{
    /// <summary>
    /// Runs the table classes' commands on one database
    /// </summary>
    public interface IDataProvider
    {
        /// <summary>
        /// Parameter of this provider's driver; a null value goes to the database as NULL
        /// </summary>
        IDbDataParameter GetIDbParameter(string name, object value, ParameterDirection direction);

        /// <summary>
        /// Runs the command
        /// </summary>
        /// <returns>affected row count</returns>
        int ExecuteNonQuery(string commandText, CommandType commandType, params IDbDataParameter[] parameters);

        /// <summary>
        /// Runs the command, then writes each Output and InputOutput parameter's value into the item's field of the same name
        /// </summary>
        /// <returns>affected row count</returns>
        int ExecuteNonQuery(string commandText, CommandType commandType, DalBase item, params IDbDataParameter[] parameters);

        /// <summary>
        /// Runs the command and hands back its rows
        /// </summary>
        DbDataReader ExecuteReader(string commandText, CommandType commandType, CommandBehavior behavior, params IDbDataParameter[] parameters);

        /// <summary>
        /// Copies the reader's current row into the item's fields of the same names
        /// </summary>
        void GetItemFromReader<T>(T item, IDataReader reader) where T : DalBase;

        /// <summary>
        /// Runs the command and hands back one new item, carrying this provider, for each row
        /// </summary>
        IEnumerable<T> ExecuteEnumeration<T>(string commandText, CommandType commandType, CommandBehavior behavior, params IDbDataParameter[] parameters) where T : DalBase, new();
    }
}
