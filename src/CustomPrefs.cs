/*
 * Serializable store of string key/value pairs with a shared static instance; typed getters and
 * setters turn bools and ints into strings and parse them back, and every lookup is a linear
 * search for the first pair with the key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CustomPrefs
{
    public static CustomPrefs customPrefs = new CustomPrefs();

    [Serializable]
    public class Pair{
        public string key, value;
        public Pair(string _key, string _value){
            key = _key;
            value = _value;
        }
    }

    public List<Pair> data = new List<Pair>();

    public bool ContainsKey(string key){
        return data.Exists((Pair p) => { return p.key == key; });
    }

    /// <summary>
    /// Appends without checking for the key, so a duplicate is shadowed by the earlier pair in
    /// every lookup.
    /// </summary>
    public void Add(string key, string value){
        data.Add(new Pair(key, value));
    }

    public string this[string key]{
        get
        {
            // Find returns null for a missing key, so this throws; the Get methods check
            // ContainsKey first.
            return data.Find((Pair p)=>{ return p.key == key;  }).value;
        }
        set
        {
            data.Find( (Pair p) => { return p.key == key; } ).value = value;       
        }   
    }

    public bool GetBool(string key, bool defaultValue = false)
    {
        if (!ContainsKey(key))
        {
            return defaultValue;
        }
        // bool.Parse accepts the "True"/"False" text that SetBool stores; any other text throws
        // FormatException.
        return bool.Parse(this[key]);
    }

    public void SetBool(string key, bool value)
    {
        Debug.Log("Gamedata.SetInt key=" + key + " value=" + value);
        // Updates the existing pair in place, else appends one.
        if (ContainsKey(key))
        {
            this[key] = value.ToString();
        }
        else
        {
            Add(key, value.ToString());
        }
    }

    public int GetInt(string key, int defaultValue = 0)
    {
        if (!ContainsKey(key)){
            return defaultValue;
        }
        // A stored value that is not an integer throws FormatException.
        return int.Parse(this[key]);
    }

    public void SetInt(string key, int value){
        Debug.Log("Gamedata.SetInt key=" + key + " value=" + value);
        if (ContainsKey(key)){
            this[key] = value.ToString();
        }else{
            Add(key, value.ToString());
        }
    }

    public string GetString(string key, string defaultValue = "")
    {
        if (!ContainsKey(key)){
            return defaultValue;
        }
        return this[key];
    }

    public void SetString(string key, string value){
        Debug.Log("Gamedata.SetInt key=" + key + " value=" + value);
        if (ContainsKey(key)){
            this[key] = value;
        }else{
            Add(key, value);
        }
    }

    public bool HasKey(string key){
        return data.Find((Pair p) => { return p.key == key; }) != null;
    }
}
