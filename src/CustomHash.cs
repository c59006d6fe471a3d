/*
 * A Hashtable built from alternating key/value arguments, with typed lookups that fall back to a
 * default and fire success or failure callbacks, and conversions back to flat pair arrays.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class CustomHash : Hashtable
{
    public CustomHash(params object[] args)
    {
        if (args == null)
            return;

        // An odd count logs an error and leaves the table empty; pairs with a null key are
        // skipped.
        if ((args.Length % 2) != 0)
        {
            Debug.LogError("Tween Error: Hash requires an even number of arguments!");
        }
        else
        {

            for (int i = 0; i < (args.Length - 1); i += 2)
            {

                if (args[i] != null)
                {
                    Add(args[i], args[i + 1]);
                }

            }

        }
    }

    public bool ExistsValue(object value)
    {
        foreach (var key in Keys)
        {
            // Object == compares references here, so an equal value boxed separately does not
            // match.
            if (this[key] == value)
                return true;
        }
        return false;
    }

    public string Get(
        string key,
        string defaultValue = "",
        System.Action<string> onsucceed = null, 
        System.Action onfail = null)
    {
        return Get<string>(key, defaultValue, onsucceed, onfail);
    }

    public T Get<T>(
        string key,
        T defaultValue = default(T),
        System.Action<T> onsucceed = null,
        System.Action onfail = null)
    {
        if (!this.ContainsKey(key))
        {
            if(onfail != null)
            {
                onfail();
            }
            return defaultValue;
        }
        if(this[key] == null)
        {
            if (onfail != null)
            {
                onfail();
            }
            return defaultValue;
        }
        // The cast throws if the stored value is not a T.
        var value = (T)this[key];
        if (onsucceed != null)
        {
            onsucceed(value);
        }
        return value;
    }

    public override string ToString()
    {
        string result = string.Empty;
        foreach (var key in this.Keys)
        {
            result += "\n" + key.ToString() + "=" + this[key];
        }
        return result;
    }

    public string[] ToStringArray()
    {
        var arr = new string[Keys.Count * 2];
        var index = 0;
        foreach (var key in this.Keys)
        {
            // Every key and value must be a string or null for these casts to succeed.
            arr[index++] = (string)key;
            arr[index++] = (string)this[key];
        }

        return arr;
    }

    public object[] ToObjectArray(string[] includeOnlyKeys = null)
    {
        // Sized for all keys, so keys left out by includeOnlyKeys leave nulls at the end; three
        // keys with one kept give six slots with the last four null.
        var arr = new object[Keys.Count * 2];
        var index = 0;

        var list = includeOnlyKeys == null 
            ? null 
            : includeOnlyKeys.ToList();

        foreach (var key in this.Keys)
        {
            if (list != null && !list.Contains((string)key))
                continue;

            arr[index++] = key;
            arr[index++] = this[key];
        }

        return arr;
    }
}
