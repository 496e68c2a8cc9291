/*
 * Reads a CookieContainer's private domain table by reflection and, for each key starting with a
 * dot, adds the same value under the name without the dot.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Net;

namespace Draridex.GBDownloader.Engine.Channels.Helpers
{
    public static class CookieContainerFixer
    {
        public static void Fix(CookieContainer container)
        {
            Hashtable table = (Hashtable)container.GetType().InvokeMember("m_domainTable",
                BindingFlags.NonPublic | BindingFlags.GetField |
                BindingFlags.Instance, null, container, new object[] { });
            // Keys are copied first because the loop writes to the table.
            ArrayList keys = new ArrayList(table.Keys);
            foreach (object keyObj in keys)
            {
                if (keyObj is string && ((string)keyObj).StartsWith("."))
                {
                    string key = (string)keyObj;
                    string newKey = key.Substring(1);
                    table[newKey] = table[keyObj];
                }
            }
        }
    }
}
