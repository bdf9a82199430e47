using System;
using System.Collections.Generic;


namespace ElreVan.Collections.Generic
{
    public class DictionaryUtilities
    {
        /// <summary>
        ///  Gets the specified item key from the given Item.
        /// </summary>
        /// <param name="dictionary">The <see cref="Dictionary{TKey,TValue}"/>.</param>
        /// <param name="value">The <see cref="Item"/> value to search for in <see cref="Dictionary{TKey,TValue}.Values"/>.</param>
        /// <returns>Returns a passed <see cref="Item"/>'s ID or Null</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetKeyFromValue(Dictionary<string,string> dictionary, string value)
        {
            if (!dictionary.ContainsValue(value))
                return null;

            foreach (KeyValuePair<string,string> kvp in dictionary)
                if (value == kvp.Value)
                    return kvp.Key;

            return null;
        }

        /// <summary>
        /// Converts from String dictionary to object dictionary
        /// </summary>
        /// <param name="input">input</param>
        /// <returns>output</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Dictionary<string, object> Convert(Dictionary<string, string> input)
        {
            Dictionary<string, object> output = new Dictionary<string, object>();

            foreach (KeyValuePair<string, string> kvp in input)
                output.Add(kvp.Key, kvp.Value);

            return output;
        }

        /// <summary>
        /// Converts from object dictionary to to String dictionary
        /// </summary>
        /// <param name="input">input</param>
        /// <returns>output</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Dictionary<string, string> Convert(Dictionary<string, object> input)
        {
            Dictionary<string, string> output = new Dictionary<string, string>();

            foreach (KeyValuePair<string, object> kvp in input)
                output.Add(kvp.Key, kvp.Value.ToString());

            return output;
        }
    }
}
