namespace GARMENIA.CommonLibrary.Data
{
    /// <summary>
    /// Which parameters a table class's AddParameters builds. Each class uses one family of names:
    /// the key as InputOutput with all fields (create), the key alone (read, delete), the key with all fields (update).
    /// </summary>
    public enum DalAddParameters
    {
        AllForIntoPrimaryKeys,
        OnlyPrimaryKeysForRead,
        AllForUpdate,
        Full,
        FullWithOutPrimary,
        Primary,
        Create,
        Read,
        Update,
        Identity,
        Keys,
        Updatable
    }
}
