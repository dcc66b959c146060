using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace SpecialFeatures.Common.Utility
{
    public class UtilityMethods
    {
        public UtilityMethods()
        {

        }

        /// <summary>
        /// Validates whether an array[start+length] is valid.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="array"></param>
        /// <param name="start"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static bool ValidateArrayStartLength<T>(T[] array, int start, int length)
        {
            if (array == null)
            {
                return false;
            }
            if (array.Length == 0 || start < 0 || length < 0 || (array.Length < (start + length)))
            {
                return false;
            }
            return true;
        }
    }
}
