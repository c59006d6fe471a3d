/*
 * Stores values of T under string keys made of a base name, a separator and a number, such as
 * "Enemy_3". It offers lookup, filtering and removal by whole key, by base name or by value. Keys
 * are split on each character of the separator field; the first piece is the base name and the
 * second is the number. AddByBaseId asks GetAvaiableId for an unused numbered key built by
 * CreateId, then stores the value through AddById, which never overwrites. Searches by base name
 * or by value walk the whole dictionary, so their "first" match follows its enumeration order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class DictHelper<T>
{
    /// <summary>
    /// Reached only through the methods below; keys are expected in base_number form, but AddById
    /// accepts any string.
    /// </summary>
    private Dictionary<string, T> dict = new Dictionary<string, T>();
    /// <summary>
    /// Every character is a split point, so "_-" would split on both '_' and '-', while CreateId
    /// still appends the whole string.
    /// </summary>
    public string separator = "_";

    public DictHelper()
    { }

    public bool IsValid(string id)
    {        
        // Both checks at once: "Enemy_3" passes, "Enemy" fails for lacking a number, "Enemy2_3"
        // fails because the base holds a digit, and "Enemy_3a" fails because the number holds a
        // letter.
        var baseId = GetBaseId(id);
        var um = GetNumberString(id);
        return (baseId != string.Empty && baseId.All(c => !Char.IsDigit(c)) && um != string.Empty && um.All(char.IsDigit));
    }

    // Test 를 '_' 단위로 split 했을때 첫번째가 숫자가 아니어야만 BaseId로 인정
    public bool IsBaseId( string input)
    {
        var baseId = GetBaseId(input);
        return (baseId != string.Empty && baseId.All(c => !Char.IsDigit(c)));
    }

    // Test 를 '_' 단위로 split 했을때 두번째가 숫자 일때만 ID로 인정
    public bool IsId(string input)
    {
        var possibleNumber = GetNumberString(input);
        return (possibleNumber != string.Empty && possibleNumber.All(char.IsDigit));
    }

    public string GetBaseId(string id)
    {
        // Split returns at least one piece, so an empty id gives an empty base, and pieces after
        // the second, as in "Enemy_3_x", are ignored.
        var splitIds = id.Split(separator.ToCharArray());
        return splitIds.Length > 0 ? splitIds[0] : string.Empty;
    }

    public string GetNumberString(string id)
    {
        var splitIds = id.Split(separator.ToCharArray());
        return splitIds.Length > 1 ? splitIds[1] : string.Empty;
    }

    public int GetNumber(string id)
    {
        var val = 0;
        // A missing or non-numeric part leaves val at 0, so "Enemy" and "Enemy_0" both give 0.
        int.TryParse(GetNumberString(id), out val);
        return val;
    }

    string CreateId(string id, int count)
    {
        // The number is appended as text: ("Enemy", 4) gives "Enemy_4".
        return id + this.separator + count;
    }

    // ## Find ##
    /* Find By the complete Id
     * 
     * Error Case
     * Such an element doesn't exist in Dictionary
     * 
     */
    public T FindById(string id)
    {
        // A missing id returns default(T), which callers cannot tell apart from a stored default
        // value; Exist answers that.
        if (dict.ContainsKey(id))
        {
            var element = dict[id];
            return element;
        }
        return default(T);
    }

    /*
     * BaseId may contain Multiple Values with same BaseID.
     * 동일한 BaseId를 '_'로구분한 Id에 대해  가장 처음부터 찾음
     * 
     */
    public T FindByBaseId(string baseId)
    {
        foreach (var elem in dict)
        {
            // Entries holding null are skipped, so a base whose values are all null yields
            // default(T).
            if (GetBaseId(elem.Key) == baseId && elem.Value != null)
            {
                return elem.Value;
            }
        }
        return default(T);
    }

    public string FindId(T element)
    {
        foreach (var elem in dict)
        {
            // object.Equals handles null on either side, so a null element matches the first entry
            // storing null.
            if (object.Equals(elem.Value, element))
                return elem.Key;
        }
        return string.Empty;
    }

    public string FindBaseId(T element)
    {
        foreach (var elem in dict)
        {
            if (object.Equals(elem.Value, element))
                return GetBaseId(elem.Key);
        }
        return string.Empty;
    }

    public List<T> FindAllExceptByBaseIds(string[] baseIds)
    {
        List<T> list = new List<T>();
        var compareIds = baseIds.ToList();
        foreach (var elem in dict)
        {
            if (compareIds.Contains(GetBaseId(elem.Key)) == false)
            {
                list.Add(elem.Value);
            }
        }
        return list;
    }

    public List<T> FindAllExceptByBaseId(string baseId)
    {
        List<T> list = new List<T>();        
        foreach (var elem in dict)
        {
            if(GetBaseId(elem.Key) != baseId)
            {
                list.Add(elem.Value);
            }
        }
        return list;
    }

    public List<T> FindAllExceptByIds(string[] ids)
    {
        List<T> list = new List<T>();
        var compareIds = ids.ToList();
        foreach (var elem in dict)
        {
            if (compareIds.Contains(elem.Key) == false)
            {
                list.Add(elem.Value);
            }
        }
        return list;
    }

    public List<T> FindAllExceptById(string id)
    {
        List<T> list = new List<T>();
        foreach (var elem in dict)
        {
            if (elem.Key != id)
            {
                list.Add(elem.Value);
            }
        }
        return list;
    }

    public List<T> GetAll()
    {
        return dict.Values.ToList();
    }

    public List<T> FindAllByBaseId(string baseId)
    { 
        List<T> list = new List<T>();
        foreach (var elem in dict)
        {
            if (GetBaseId(elem.Key) == baseId)
            {
                list.Add(elem.Value);
            }
        }
        return list;
    }

    public List<T> FindAllByBaseId(string[] baseIds)
    {
        List<T> list = new List<T>();
        foreach (var id in baseIds)
        {
            // A base listed twice adds its values twice.
            list.AddRange(FindAllByBaseId(id));
        }
        return list;
    }

    public List<T> FindAllById(string[] ids)
    {
        List<T> list = new List<T>();
        foreach (var id in ids)
        {
            // Missing ids contribute default(T), keeping the result aligned index by index with
            // ids.
            list.Add(this.FindById(id));
        }
        return list;
    }

    public bool Exist(string id)
    {
        return dict.ContainsKey(id);
    }

    public bool ExistBaseId(string baseId)
    {
        return FindAllByBaseId(baseId).Count != 0 ? true : false;
    }

    public bool AddByBaseId(string baseId, T element)
    {
        var avaiableId = GetAvaiableId(baseId);
        if (avaiableId == string.Empty)
        {
            return false;
        }

        return AddById(avaiableId, element);
    }

    public bool AddById(string id, T element)
    {
        // Existing keys are never overwritten; false tells the caller nothing was stored.
        if (dict.ContainsKey(id))
        {
            return false;
        }
        dict.Add(id, element);
        return true;
    }

    public List<string> GetKeys
    {
        get
        {
            return dict.Keys.ToList();
        }
    }

    public bool RemoveByValue(T element)
    {
        string id = string.Empty;
        if (dict.ContainsValue(element))
        {
            // Scanning continues after a match, so with equal values under several keys the last
            // key enumerated is the one removed.
            foreach (var key in dict.Keys)
            {
                if (object.Equals(dict[key], element))
                    id = key;
            }
        }

        if (id != string.Empty)
            return dict.Remove(id);
        return false;
    }

    public T RemoveById(string id)
    {
        var element = FindById(id);
        // Logs only when the key is absent; a null stored under an existing key is removed without
        // a message.
        if(element == null && !Exist(id))
            Debug.Log("DictionaryHelper.Remove Failed id=" + id);

        dict.Remove(id);
        return element;
    }

    public List<T> RemoveByBaseId(string baseId)
    {
        var list = FindAllByBaseId(baseId);
        foreach(var element in list)
        {
            // Each value is mapped back to a key through FindId before removal.
            RemoveById(FindId(element));
        }
        return list;
    }

    public void RemoveAll()
    {
        // Keys are copied first because removing from a dictionary while enumerating its key
        // collection throws.
        string[] keys = dict.Keys.ToArray();

        foreach (var key in keys)
        {
            dict.Remove(key);
        }
    }


    public string GetAvaiableId(string baseId)
    {
        // The count of existing entries is the first guess: with Enemy_0 and Enemy_2 stored, count
        // 2 gives Enemy_2, which is taken, so the loop moves to Enemy_3; the gap at Enemy_1 is not
        // reused.
        var sameIdCount = FindAllByBaseId(baseId).Count;
        var id = CreateId(baseId, sameIdCount);
        while (dict.ContainsKey(id))
        {
            sameIdCount++;
            id = CreateId(baseId, sameIdCount);

            // Past a count of 100 the loop stops and returns the latest candidate without a
            // further ContainsKey check.
            if (sameIdCount > 100)
            {
                Debug.Log("__ loop check id spawn error!!");
                return id;
            }
        }
        return id;
    }
}
