/*
 * Signs the local player into the platform social service and caches the player's id, name and
 * avatar, plus each friend's name and avatar keyed by friend id, as sprites. The one instance kept
 * survives scene loads. FindingFriends first runs the LoggingIn coroutine, then waits for
 * authentication and for the friend list to load. Only after that does it fill the fields, so
 * callers should wait on that coroutine before reading them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GPGSManager : MonoBehaviour
{
    private static GPGSManager _instance;
    [HideInInspector]public Sprite selfPic;
    public Dictionary<string, Sprite> friendPictures = new Dictionary<string, Sprite>();
    public Dictionary<string, string> friendNames = new Dictionary<string,string>();
    [HideInInspector]public string selfNickname = "NoName";
    [HideInInspector]public string selfId = "id";
    public static GPGSManager instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType<GPGSManager>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        var gpgsManagers = FindObjectsOfType<GPGSManager>();
        // When exactly two managers exist, the newly awoken one destroys itself and the first is
        // kept.
        if (gpgsManagers.Length==2)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        StartCoroutine(LoggingIn());
    }

    public bool IsLoggedIn { get { return Social.localUser.authenticated; }}

    public IEnumerator LoggingIn()
    {
        if (!Social.localUser.authenticated)
        {
            bool signInFinish = false;
            // The callback sets the flag whatever the result, so a failed sign-in still ends the
            // wait.
            Social.localUser.Authenticate((bool success) => signInFinish = true);
            yield return new WaitUntil(() => signInFinish);
        }
    }

    public IEnumerator FindingFriends()
    {
        yield return LoggingIn();

        Debug.Log("GPGS waiting authentication...");
        yield return new WaitUntil(()=>Social.localUser.authenticated);

        var loadedFriends = false;
        Social.localUser.LoadFriends((bool sucess) => { loadedFriends = true;});
        yield return new WaitUntil(()=>loadedFriends);
        selfId = Social.localUser.id;
        selfNickname = Social.localUser.userName;
        selfPic = Sprite.Create(Social.localUser.image, new Rect(Vector2.zero, Social.localUser.image.texelSize), Vector2.one/2);
        var friends = Social.localUser.friends.ToList();

        foreach (var friend in friends)
        {
            // Dictionary.Add throws on an id that is already present, so a second run of
            // FindingFriends needs these dictionaries emptied first.
            friendNames.Add(friend.id,friend.userName);
            friendPictures.Add(friend.id,Sprite.Create(friend.image, new Rect(Vector2.zero, friend.image.texelSize), Vector2.one/2));
        }
    }
}
