/*
 * Sorts a boxed value into string, number or boolean by its runtime type, and also counts a string
 * as a number when the string helper accepts its text.
 */
namespace Privilio.ObjectTools
{
	public static class Helper
	{
        #region Object tests

	    public static bool IsString(object value)
	    {
	        return (value is string);

	    }

	    public static bool IsNumber(object value)
	    {
	        if(IsString(value))
	        {
	            return (Privilio.StringTools.Helper.IsNumber(value.ToString()));
            }
	        // Null fails every type test here and in IsString, so null is never a number and
	        // ToString is never called on it.
	        return (value is float || value is double || value is int || value is uint || value is long || value is ulong || value is decimal
	                || value is short || value is ushort || value is sbyte || value is byte);
	    }

	    public static bool IsBoolean(object value)
	    {
	        return (value is bool);
	    }
        #endregion
    }
}
