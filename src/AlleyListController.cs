/*
 * Fills a scroll list with one item per alley from the alley manager and reacts when one is
 * picked. Start builds the list once, pairing each alley with the lock flag at the same position
 * from saved prefs. Unlocked items carry their AlleyData and locked items carry null. SetAlley
 * reads that Data back: null raises an upgrade or points-required event depending on the build
 * version, and anything else saves the alley index as current and broadcasts the selection.
 */
using UnityEngine;
using System.Collections.Generic;

public class AlleyListController : MonoBehaviour {

    public UIScrollList list;

	#region List Item References
    public GameObject alley1ListItem;

    public GameObject alley2ListItem;
    public GameObject alley2LockedListItem;
    public GameObject alley2DeluxeListItem;

    public GameObject alley3ListItem;
    public GameObject alley3LockedListItem;
    public GameObject alley3DeluxeListItem;

	#endregion

    private AlleyManager _alleyManager;

	void Start () {
        _alleyManager = AlleyManager.Instance;
        Log.Message("AlleyListController::Start");
        AddAlleys();
	}

    void SetAlley()
    {
        // SelectedItem must be set, since its Data is read directly; a null Data is how a locked
        // item is recognised.
        AlleyData alleyData = (AlleyData)list.SelectedItem.Data;

        if (alleyData == null)
        {
            Debug.Log("Locked Alley selected");

            if (BuildSettings.Version == ProductVersion.Lite)
            {
                Debug.Log("Send Version message");
                Messenger.Broadcast(GameEvents.Communication_ShowUpgradePage);
            }
            else
            {
                Debug.Log("Send Points message");
                Messenger.Broadcast(GameEvents.Points_Required);
            }
        }
        else
        {
            Debug.Log("Alley selected : " + alleyData.Index);
            PrefsManager.SetCurrentAlley(alleyData.Index);
            Messenger.Broadcast(GameEvents.UI_AlleySelected);
        }
    }

    private void AddAlleys()
    {
        Debug.Log("Adding Alley List Items");

        Debug.Log("Adding '" + _alleyManager.Alleys.Length + "' Alley List Items");

        // Lock flags are indexed by position, in step with Alleys, so there must be at least as
        // many flags as alleys or the indexer throws.
        List<bool> list = PrefsManager.GetAlleyLockList();

        //we are actually using Item indexes and not item.Index in here because we are shifting things around list items
        for (int index = 0; index < _alleyManager.Alleys.Length; index++)
        {
            AddAlley(_alleyManager.Alleys[index], list[index]);
        }
    }

    private void AddAlley(AlleyData alleyData, bool isUnLocked)
    {
        UIListItem curAlleyListItem;
        GameObject whichAlley = alley1ListItem;

        // Only Index 1 and 2 have their own prefabs; any other Index, including 0, keeps
        // alley1ListItem whatever its lock flag. A locked alley gets the plain locked prefab in
        // the Deluxe build and the deluxe-only prefab in every other build; e.g. Index 2 locked in
        // a Lite build gives alley3DeluxeListItem.
        switch (alleyData.Index)
        {
            //indexes start at Zero
            case 1:
                if (isUnLocked)
                {
                    whichAlley = alley2ListItem;
                }
                else if (BuildSettings.Version == ProductVersion.Deluxe)
                {
                    whichAlley = alley2LockedListItem;
                }
                else
                {
                    whichAlley = alley2DeluxeListItem;
                }
                break;
            case 2:
                if (isUnLocked)
                {
                    whichAlley = alley3ListItem;
                }
                else if (BuildSettings.Version == ProductVersion.Deluxe)
                {
                    whichAlley = alley3LockedListItem;
                }
                else
                {
                    whichAlley = alley3DeluxeListItem;
                }
                break;
        }

        // Both branches create the same prefab; only unlocked items keep their AlleyData, which
        // SetAlley depends on.
        if (isUnLocked)
        {
            curAlleyListItem = list.CreateItem(whichAlley);
            curAlleyListItem.Data = alleyData;
        }
        else
        {
            curAlleyListItem = list.CreateItem(whichAlley);
            curAlleyListItem.Data = null;
        }
    }
}
