namespace Privilio.StringTools
{
    /// <summary>
    /// Holds two script keyword constants that begin with '@'.
    /// </summary>
    public class ConstScriptKeyWord
    {
        #region Public Constants

        public const string Arobase3d = "@3D";

        public const string ArobaseVarString = "@VarString";

        #endregion
    }
}
