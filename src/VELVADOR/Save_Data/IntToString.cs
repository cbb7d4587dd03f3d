/*
 * Returns decimal strings for integers, reusing cached strings for 0 through 99.
 */
using System.Collections.Generic;

namespace VELVADOR.Save_Data
{
    public static class IntToString
    {
        private static List<string> _keys;
        
        static IntToString()
        {
			_keys = new List<string>(100);
			for (int i = 0; i < 100; i++)
			{
				_keys.Add(i.ToString());
			}
        }

        public static string Get(int n)
        {
	        // Outside the cache, each call makes a new string.
	        if (n < 0 || n >= 100)
	        {
		        return n.ToString();
	        }
	        return _keys[n];
        }
    }
}
