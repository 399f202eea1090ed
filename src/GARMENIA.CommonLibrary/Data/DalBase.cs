namespace GARMENIA.CommonLibrary.Data
{
    /// <summary>
    /// Base of the table classes: the data provider that their methods call
    /// </summary>
    public abstract class DalBase
    {
        #region	========== Properties ==========
        /// <summary>
        /// Provider of the classes built without one: the calling program sets it once at its start
        /// </summary>
        public static IDataProvider DefaultDataProvider { get; set; }

        public IDataProvider DataProvider { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor: uses the default provider
        /// </summary>
        protected DalBase()
            : this(DefaultDataProvider)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dataProvider">Data Provider</param>
        protected DalBase(IDataProvider dataProvider)
        {
            DataProvider = dataProvider;
        }
        #endregion
    }
}
