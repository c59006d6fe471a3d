/*
 * Runs a win/lose gameplay loop as a coroutine and toggles a shared container of gameplay
 * controllers. ExecutingGameplay raises OnStartGameplay, then each round resets its timer, runs
 * the restart hooks and polls the win and lose checks once per frame. A loss logs analytics, shows
 * the try-again panel, waits for it to close and starts a new round; a win ends the loop and
 * raises OnEndGameplay. Get<T> and the world-view event handler both rely on the parentControllers
 * transform.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class GameplayManager : Singleton<GameplayManager>
{
    /// <summary>
    /// Searches parentControllers and all its descendants, inactive ones included because of the
    /// true flag, and returns the first T found.
    /// </summary>
    public static T Get<T>() where T : MonoBehaviour
    {
        return instance.parentControllers.GetComponentInChildren<T>( true);
    }

    public TryAgainPanel tryAgainPanel;
    public Transform parentControllers;



    /// <summary>
    /// Negative or zero timetowin and timetolose turn the timed conditions off, and a null haswon
    /// or haslost is simply skipped; with neither set, a round never ends.
    /// </summary>
    public static IEnumerator ExecutingGameplay( string losebra = "", string loseusa = "", string losemessage = "", System.Func<bool> haslost = null, System.Func<bool> haswon = null, Action onupdate = null, Action onrestart = null, string onrestartcoroutine = "", Action onlose = null, float timetowin = -1, float timetolose = -1)
    {
        // When both localization keys are given, the localized text replaces any losemessage
        // passed in.
        if( losebra != string.Empty && loseusa != string.Empty)
        {
            losemessage = LocalizationManager.Get(losebra, loseusa);
        }

        // Counts losses so far; zero marks the first round, so analytics can tell a start from a
        // restart.
        int loseamount = 0;

        float timeStampOnStart = Time.timeSinceLevelLoad;

        instance.RaiseEvent("event", "OnStartGameplay");

     


        do
        {
            // The timer restarts with every round, so the time limits apply to each attempt rather
            // than to the whole session.
            timeStampOnStart = Time.timeSinceLevelLoad;

            if ( loseamount == 0)
            {
                Analytics.CustomEvent("GameplayStart", new Dictionary<string, object>()
                {
                    ["LoseMessage"] = losemessage,
                    ["StageId"] = StageManager.GetCurrentStageId
                });
            }
            else
            {
                Analytics.CustomEvent("GameplayRestart", new Dictionary<string, object>()
                {
                    ["LoseAmount"] = loseamount,
                    ["LoseMessage"] = losemessage,
                    ["StageId"] = StageManager.GetCurrentStageId
                });
            }
                
            


            // Both restart hooks also run before the first round, not only after a loss.
            if ( onrestart != null) onrestart();
            if( onrestartcoroutine != string.Empty)
            {
                StageManager.Execute(onrestartcoroutine);
            }

        
            bool lose = false;
            bool win = false;

            do
            {
                // Conditions are checked once per frame, after rendering.
                yield return new WaitForEndOfFrame();

                if (onupdate != null) onupdate();

                if ( timetowin > 0)
                {
                    bool winCondition = ( Time.timeSinceLevelLoad - timeStampOnStart) > timetowin;
                    if( winCondition )
                    {
                        win = true;
                        Debug.Log( "Gameplay win time is up condition satisfied!");
                    }
                }

                if (timetolose > 0)
                {
                    bool loseCondition = (Time.timeSinceLevelLoad - timeStampOnStart) > timetolose;
                    if (loseCondition)
                    {
                        lose = true;
                        Debug.Log("Gameplay lose time is up condition satisfied!");
                    }
                }


                if ( haswon != null && haswon())
                {
                    win = true;
                }

                if ( haslost != null && haslost())
                {
                    lose = true;
                }


                // If win and lose become true in the same frame, win is handled first and the lose
                // branch below is skipped.
                if (win )
                {
                    Debug.Log( "Gameplay win condition satisfied!");
                    break;
                }
                else if (lose )
                {
                    Debug.Log( "Gameplay lose condition satisfied!");
                    break;
                }

            } while ( true);


            // Example: with timetolose 10, a player who fails twice then wins sends GameplayLose
            // with LoseAmount 1 and 2, then GameplayWin with LoseAmount 2.
            if (lose && !win)
            {
                loseamount++;

                Analytics.CustomEvent("GameplayLose", new Dictionary<string, object>()
                {
                    ["LoseAmount"] = loseamount,
                    ["LoseMessage"] = losemessage,
                    ["StageId"] = StageManager.GetCurrentStageId
                });


                if ( onlose != null) onlose();


                // A two-second pause after onlose runs, before the try-again panel appears.
                yield return new WaitForSeconds(2f);

                instance.tryAgainPanel.ShowTryAgain(losemessage);

                // The next round starts only once the panel reports it is no longer showing.
                yield return new WaitWhile(() => instance.tryAgainPanel.IsShowing);

            }

            if ( win )
            {
                Analytics.CustomEvent("GameplayWin", new Dictionary<string, object>()
                {
                    ["LoseAmount"] = loseamount,
                    ["LoseMessage"] = losemessage,
                    ["StageId"] = StageManager.GetCurrentStageId
                });

                break;
            }
        }
        while ( true);

        instance.RaiseEvent("event", "OnEndGameplay");
    }


    /// <summary>
    /// Hides all gameplay controllers while the world view is open and shows them again when it
    /// ends.
    /// </summary>
    public override void OnEventRaised(CustomHash hash)
    {
        base.OnEventRaised(hash);

        if (hash.Get("event", string.Empty) == "OnWorldViewStart")
        {
            parentControllers.gameObject.SetActive(false);
        }

        if (hash.Get("event", string.Empty) == "OnWorldViewEnd")
        {
            parentControllers.gameObject.SetActive(true);
        }

    }

}
