/*
 * Maps text to an enum member by name, ignoring case and surrounding white space, and falls back
 * to a default value supplied by the caller.
 */
using System;
namespace Privilio.StringTools
{
    public static class EnumUtils
    {
        /// <summary>
        /// retourner un type enum à partir d'une chaine de caractère
        /// </summary>
        /// <typeparam name="T">le type d'enum à convertir</typeparam>
        /// <param name="value">la chaine en entrée</param>
        /// <param name="defaultValue">la valeur par défaut</param>
        /// <returns></returns>
        public static T ParseEnum<T>(string value, T defaultValue) where T : struct, IConvertible
        {
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("T must be an enumerated type");
            }
            if (string.IsNullOrEmpty(value))
            {
                return defaultValue;
            }
            foreach (T item in Enum.GetValues(typeof(T)))
            {
                // Only member names are compared, so a numeric string such as "2" does not match
                // and returns defaultValue, as any unknown name does.
                if (item.ToString().ToLower().Equals(value.Trim().ToLower()))
                {
                    return item;
                }
            }
            return defaultValue;
        }
    }
}
