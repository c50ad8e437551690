namespace Privilio.StringTools
{
    public class RegExpression
    {
        /// <summary>
        /// Number1 must match the whole string, while Number finds a signed number anywhere, with
        /// '.' or ',' as separator.
        /// </summary>
        public const string Number1 = @"^[-+]?([0-9]+([\.\,][0-9]+)?|\.[0-9]+)$";

        public const string Number = @"[-+]?(\d*[.,])?\d+";
    }
}
