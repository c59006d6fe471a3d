/*
 * Serialized chapter record holding its titles in two languages, the next chapter, and its ordered
 * stage class names.
 */
using UnityEngine;

[System.Serializable]
public class ChapterData{
    [System.NonSerialized]
    public string name;

    public string title_usa;
	public string title_bra;
	public string next_chapter;
	public string[] stages;

	public virtual string GetLocalizedTitle
	{
		get{
            // Passes the bra title first and the usa title second.
            return LocalizationManager.Get(title_bra, title_usa);
		}
	}
}
