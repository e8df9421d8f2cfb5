/*
 * Shows the item manager's balls in a scroll list, keeps the chosen one enlarged and named, and
 * announces skin changes. Start builds the list one frame later, then selects the saved ball by
 * list position, shows its name, broadcasts its skin and scales its item up. A click on an
 * unlocked item moves the enlargement, saves the ball and broadcasts the change. A click on a
 * locked item shows an unlock hint or raises the upgrade event. An unlock event clears and
 * rebuilds the items.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BallListController : MonoBehaviour {

    public UIScrollList list;

    public SpriteText ballName;

    #region List Item References
    public GameObject ballListItem;
    public GameObject ballListItemLocked;
    public GameObject ballListItemDeluxe;
    #endregion

    private ItemManager _itemManager;
    private int _selectedBall;

    void Start () {
        _itemManager = ItemManager.Instance;
        Log.Message("BallListController::Start");

        StartCoroutine(SetupBallList());

        Messenger<int>.AddListener(GameEvents.UI_BallUnlocked, OnBallUnlocked);
	}

    void OnDestroy()
    {
        Messenger<int>.RemoveListener(GameEvents.UI_BallUnlocked, OnBallUnlocked);
    }

    IEnumerator SetupBallList()
    {
        // Yielding null resumes on the next frame, so the items are added one frame after Start.
        yield return null;

        AddBalls();

        _selectedBall = PrefsManager.GetCurrentBall();
        Debug.Log("Selected Ball: " + _selectedBall);

        // GetItem takes a list position, so this picks the saved ball only while each ball's Index
        // equals its position in Balls.
        list.SelectedItem = list.GetItem(_selectedBall);
        ballName.Text = ((BallData)list.SelectedItem.Data).Name;

        Messenger<int>.Broadcast(GameEvents.Ball_ChangeSkin, _selectedBall);

        Common.ScaleXY(list.SelectedItem.gameObject, Common.Const.SelectedBallScaleFactor);
    }

    void OnBallClicked()
    {
        Debug.Log("OnBallClicked");

        if (list.SelectedItem == null)
        {
            Debug.Log("No Ball yet selected, selecting : " + _selectedBall);
            // Falls back to the current ball when nothing is selected, so the Data read below has
            // an item.
            list.SelectedItem = list.GetItem(_selectedBall);
        }

        BallData ballData = (BallData)list.SelectedItem.Data;

        if (ballData == null)
        {
            // Uses the same rule as AddBall: in the Deluxe build, or for any position up to
            // UnlockableLiteBallIndex, a points hint is shown. E.g. with four thresholds, position
            // 3 shows NewBallThresholds[3] and position 4 shows "more".
            if (BuildSettings.Version == ProductVersion.Deluxe || list.SelectedItem.Index <= Common.Const.UnlockableLiteBallIndex)
            {
                string threshold = "more";

                if (list.SelectedItem.Index < Common.Const.NewBallThresholds.Length)
                {
                    threshold = Common.Const.NewBallThresholds[list.SelectedItem.Index].ToString();
                }

                ballName.Text = "Score " + threshold + " points\r\nto unlock!";
                Debug.Log("BallName : " + ballName.Text);
            }
            else
            {
                Debug.Log("Send Version message");
                Messenger.Broadcast(GameEvents.Communication_ShowUpgradePage);
            }
        }
        else
        {
            Debug.Log("Ball Clicked. New: " + ballData.Index + ", Old: " + _selectedBall);

            ballName.Text = ballData.Name;
            // The old item at position _selectedBall goes back to normal size before the new one
            // is enlarged, and _selectedBall is updated only afterwards.
            Common.SetXYScale(list.GetItem(_selectedBall).gameObject, 1.0f);

            Common.ScaleXY(list.SelectedItem.gameObject, Common.Const.SelectedBallScaleFactor);

            _selectedBall = ballData.Index;

            PrefsManager.SetCurrentBall(_selectedBall);
            Messenger<int>.Broadcast(GameEvents.Ball_ChangeSkin, _selectedBall);
            Messenger.Broadcast(GameEvents.UI_BallSelected);
        }
    }

	void Update () {
	
	}

    void OnBallUnlocked(int ball)
    {
        Debug.Log("OnBallUnlocked::Recreating Ball List");
        list.ClearList(true);
        AddBalls();
    }

    private void AddBalls()
    {
        Debug.Log("Adding '" + _itemManager.Balls.Length + "' Ball List Items");

        // Flags are indexed by position in step with Balls, so there must be at least as many
        // flags as balls.
        List<bool> list = PrefsManager.GetBallLockList();

        Debug.Log("Ball Locks:" + Extensions.ToString(list,","));

        //we are actually using Item indexes and not item.Index in here because we are shifting things around list items
        for (int index = 0; index < _itemManager.Balls.Length; index++)
        {
            AddBall(_itemManager.Balls[index], list[index]);
        }
    }

    private void AddBall(BallData ballData, bool isUnLocked)
    {
        UIListItem curBallListItem;
        
        if (isUnLocked)
        {
            curBallListItem = list.CreateItem(this.ballListItem);
            // The ball's material is applied only when a child named BallDisplay exists; otherwise
            // the item keeps its prefab look.
            GameObject objChild = Common.FindChild(curBallListItem.gameObject, "BallDisplay");

            if (null != objChild)
            {
                objChild.renderer.material = ballData.Material;
            }

            curBallListItem.Data = ballData;
        }
        else
        {
            if (BuildSettings.Version == ProductVersion.Deluxe || ballData.Index <= Common.Const.UnlockableLiteBallIndex)
            {
                curBallListItem = list.CreateItem(this.ballListItemLocked);
            }
            else
            {
                curBallListItem = list.CreateItem(this.ballListItemDeluxe);
            }

            // Null Data marks the item as locked for OnBallClicked.
            curBallListItem.Data = null;
        }
    }
}
