using System;

namespace GARMENIA.CommonLibrary.Data
{
    /// <summary>
    /// Maps a property to the database column (and stored procedure parameter) of that name
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DbFieldAttribute : Attribute
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">column name</param>
        /// <param name="isPrimaryKey">column is (part of) the primary key</param>
        public DbFieldAttribute(string name, bool isPrimaryKey = false)
        {
            Name = name;
            IsPrimaryKey = isPrimaryKey;
        }
        #endregion

        #region	========== Properties ==========
        public string Name { get; private set; }

        public bool IsPrimaryKey { get; private set; }
        #endregion
    }
}
