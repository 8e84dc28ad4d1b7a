/*
 * Drives a leaderboard screen with two boards and the Facebook features around them. One board
 * holds the player's Facebook friends' scores, kept through the Graph API. The other is a
 * worldwide board kept on the web service at webURL. Login fills strfbid, strname and fbidlength,
 * which later uploads and the highlighting of the player's own row depend on. Each board rebuilds
 * the children of ScoreScrollList from the ScoreEntry prefab and fetches each row's avatar
 * asynchronously. The class also posts feed shares, app invites and screenshots, and shows short
 * sliding notifications that share a single text element.
 */
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using Facebook.MiniJSON;
using DG.Tweening;
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// MonoBehaviour that must sit on an object with the leaderboard, popup and notification UI wired
/// in; nearly every method assumes these references are set.
/// </summary>
public class FacebookShareController : MonoBehaviour
{
    ///Leaderboard
    // Note: this is the PRIVATE key
    const string privateCode = "YOUR_DREAMLO_PRIVATE_CODE";
    // Note: this is the PUBLIC key
    const string publicCode = "YOUR_DREAMLO_PUBLIC_CODE";
    /// <summary>
    /// Base of every request to the worldwide board; privateCode is used for add and delete,
    /// publicCode only for the read-only /pipe/ download.
    /// </summary>
    const string webURL = "http://dreamlo.com/lb/";

    /// <summary>
    /// Rebuilt from scratch by FormatHighscore on every download, in the order the service returns
    /// rows, which also gives the displayed rank.
    /// </summary>
    public Highscore[] highscoresList;
    /// <summary>
    /// Set only by DisplayUsername; it stays null until that Graph call succeeds, so no row is
    /// highlighted before then.
    /// </summary>
    private string strfbid;
    private string strname;
    /// <summary>
    /// Length of strfbid, 0 until the username request succeeds, so DisplayWorldwideScoresButton
    /// skips uploading until then.
    /// </summary>
    private int fbidlength; 

    public Image ProfilePic;
    public Image FriendBeatenProfilePic;
    public Sprite BlankUserPic;
    public Text txtFriendBeaten;

    public GameObject FriendBeatenPopUp;


    public string AppLinkUrl;
    public Text txtUsername;

    public GameObject leaderboardHolder;
    public GameObject BlackBG;
    public GameObject ScoreEntry;
    public GameObject ScoreScrollList;

    /// <summary>
    /// Raw "data" list from the last friends-score response; each item is a dictionary with "score"
    /// and a nested "user" dictionary.
    /// </summary>
    public List<System.Object> scorelist;

    public Image FriendScoreButtonImage;
    public Image WorldwideScoreButtonImage;

    public Text txtNotification;

    /// <summary>
    /// X offset captured in Awake so Show can slide the panel back to where the scene placed it
    /// after BackButton moved it to -900.
    /// </summary>
    private float initialXPosition;
    /// <summary>
    /// These three hold the notification text's original RGB, so the show and hide tweens change
    /// only the alpha.
    /// </summary>
    private float txtRed;
    private float txtGreen;
    private float txtBlue;

    public GameObject LoadingIcon;

    public GameObject LogInButton;
    public GameObject LogOutButton;

    /// <summary>
    /// Rank from the previous friends-board load (1 = best); 0 means none recorded yet, and logout
    /// resets it so the next load only records.
    /// </summary>
    private int PreviousRank = 0;
    private int CurrentRank = 0;

    /// <summary>
    /// Stops a second screenshot capture from starting while one is waiting for the end of the
    /// frame.
    /// </summary>
    private bool isProcessing = false;
    /// <summary>
    /// While true, ShowNotification ignores new messages, so only one notification is on screen at
    /// a time.
    /// </summary>
    private bool NotificationIsShowing = false;

    void Awake()
    {
        // SetInit runs once the SDK is ready and loads profile data if a session already exists;
        // OnHideUnity handles the SDK covering the game.
        FB.Init(SetInit, OnHideUnity);
        // Read here, before any slide tween moves the panel.
        initialXPosition = leaderboardHolder.transform.localPosition.x;
    }
    public void Show()
    {
        StartCoroutine(ShowDelay());
    }
    IEnumerator ShowDelay()
    {
        // Waits out the slash effect before the panel slides in, so the two animations do not
        // overlap.
        yield return new WaitForSeconds(SlashEffectHandler.Instance.DelayTime);
        leaderboardHolder.SetActive(true);
        leaderboardHolder.transform.DOLocalMoveX(initialXPosition, 0.2f).SetEase(Ease.Linear);
        // Both branches load the worldwide board; a logged-in player may have a best score
        // uploaded first inside DisplayWorldwideScoresButton.
        if (FB.IsLoggedIn)
        {
            DisplayWorldwideScoresButton();
        }
        else
        {
            DisplayWorldwideScoresButton();
        }

        if (BlackBG != null)
        {
            BlackBG.SetActive(true);
        }
    }
    void OnEnable()
    {
        // Cached on each enable so later fades can rebuild the colour with a chosen alpha.
        txtRed = txtNotification.color.r;
        txtGreen = txtNotification.color.g;
        txtBlue = txtNotification.color.b;
    }
    private void SetInit()
    {
        DealWithMenus(FB.IsLoggedIn);
    }
    private void OnHideUnity(bool isGameShown)
    {
        // Freezes game time while the SDK's own UI hides the game and restores normal speed when
        // it returns.
        if (!isGameShown)
        {
            Time.timeScale = 0; 
        }else
        {
            Time.timeScale = 1;
        }
    }
    #region Login / Logout
    public void FBLogoutButton()
    {
        // Resets the UI to the logged-out state: blank avatar, no name, empty board, both tab
        // buttons fully opaque.
        FB.LogOut();

        LogOutButton.SetActive(false);
        LogInButton.SetActive(true);

        ProfilePic.sprite = BlankUserPic;
        // Clearing this means the next friends load only records a rank and cannot raise the
        // friend-beaten popup.
        PreviousRank = 0;

        txtUsername.text = string.Empty;
        ClearLeaderboards();
        WorldwideScoreButtonImage.color = new Color(1, 1, 1, 1);
        FriendScoreButtonImage.color = new Color(1, 1, 1, 1);
    }
    public void FBLoginButton()
    {
        // Requests publish permission, which score posting (me/scores) and photo upload
        // (me/photos) go through.
        var perms = new List<string>() { "publish_actions" };
        FB.LogInWithPublishPermissions(perms, AuthCallBack);
    }
    void AuthCallBack(IResult result)
    {
        if (result.Error != null)
        {
            StartCoroutine(ShowNotification("ERROR ON LOGGING IN TO FB , PLEASE CHECK YOUR INTERNET CONNECTION AND TRY AGAIN"));
        }
        else
        {
            if (FB.IsLoggedIn)
            {
                // After a successful login this refreshes the worldwide board and starts the
                // profile requests; the name and id may not have arrived yet, in which case the
                // board only downloads.
                DisplayWorldwideScoresButton();
                DealWithMenus(FB.IsLoggedIn);
                
                LogOutButton.SetActive(true);

            }
        }
    }
    #endregion
    #region Logged In Status and User Name
    void DealWithMenus(bool isLoggedIn)
    {
        if (isLoggedIn)
        {

            // The three requests run in parallel; each callback fills its own piece of UI or state
            // whenever its response arrives.
            FB.API("/me?fields=id,name", HttpMethod.GET, DisplayUsername, null);

            FB.API("/me/picture?type=square&height=128&width=128", HttpMethod.GET, DisplayProfilePic, null);

            FB.GetAppLink(DealWithAppLink); 

        }
    }
    void DisplayProfilePic(IGraphResult result)
    {
        if (result.Texture != null)
        {
            ProfilePic.gameObject.SetActive(true);
            // Cuts a 128x128 rect from the bottom-left of the texture with a bottom-left pivot,
            // matching the size asked for in the request.
            ProfilePic.sprite = Sprite.Create(result.Texture, new Rect(0, 0, 128, 128), new Vector2());

            LogInButton.SetActive(false);
            LogOutButton.SetActive(true);
        }
        else
        {
            Debug.Log(result.Error);
        }
    }
    void DisplayUsername(IResult result)
    {
        if (result.Error == null)
        {
            // These fields feed AddNewHighscore (id and name) and the own-row highlight on both
            // boards.
            strname = result.ResultDictionary["name"].ToString();
            strfbid = result.ResultDictionary["id"].ToString();
            fbidlength = strfbid.Length;
            txtUsername.text = result.ResultDictionary["name"].ToString();
        }
        else 
        {
            Debug.Log(result.Error);
        }
    }
    
    #endregion

    private void DealWithAppLink(IAppLinkResult result)
    {
        // Keeps the previous AppLinkUrl when the result carries no URL.
        if (!string.IsNullOrEmpty(result.Url))
        {
            AppLinkUrl = result.Url;
        }
    }
    public void DisplayFriendsScoresButton()
    {
        if(FB.IsLoggedIn)
        {
            // Chain: SetScore posts the best score, its callback calls GetScore, and
            // GetScoreCallback builds the rows; the loading icon is hidden there.
            ClearLeaderboards();
            SetScore();

            LoadingIcon.SetActive(true);
        }
        else
        {
            StartCoroutine(ShowNotification("LOG IN TO FB TO SEE FRIENDS SCORE"));
            // Resets the tab button to full opacity, since the friends board was not selected.
            FriendScoreButtonImage.color = new Color(1, 1, 1, 1);
        }
    }
    public void DisplayWorldwideScoresButton()
    {
        LoadingIcon.SetActive(true);
        ClearLeaderboards();

        if (FB.IsLoggedIn)
        {
            // Uploads only with a best score above 0 and an id longer than 13 characters; the
            // upload coroutine downloads the board afterwards either way, so both branches end in
            // DownloadHighscores.
            if (GameCore.Player.BestScore > 0 && fbidlength > 13)
            {
                AddNewHighscore(strfbid, GameCore.Player.BestScore, strname );
            }
            else
            {
                DownloadHighscores();
            }
        }
        else
        {
            DownloadHighscores();
        }
    }

    public void BackButton()
    {
        StartCoroutine(BackButtonDelay());
        
    }
    IEnumerator BackButtonDelay()
    {
        yield return new WaitForSeconds(SlashEffectHandler.Instance.DelayTime);
        // Slides the panel off to x -900; Show later restores initialXPosition.
        leaderboardHolder.transform.DOLocalMoveX(-900, 0.2f).SetEase(Ease.Linear);
        if (BlackBG != null)
        {
            BlackBG.SetActive(false);
             
        }
    }

    public void Share()
    {
        string link = "https://play.google.com/store/apps/details?id=com.example.slashgame";
        string title = "Checkout my HighestScore on Juan Slash Man!";
        string caption = "I just got a highscore of " + GameCore.Player.BestScore.ToString() + " Try and beat that!";
        string description = "Check out this game!";
        FB.FeedShare(string.Empty, new System.Uri(link), title, caption, description, new System.Uri("http://images.example/share.jpg"), string.Empty, ShareCallback);
    }
    void ShareCallback(IResult result)
    {
        if (result.Cancelled)
        {
        }
        else if (!string.IsNullOrEmpty(result.Error))
        {
        }
        else if (!string.IsNullOrEmpty(result.RawResult))
        {
        }
    }
    public void Invite()
    {

        FB.Mobile.AppInvite(
            new System.Uri("https://play.google.com/store/apps/details?id=com.example.slashgame"),
            new System.Uri("http://images.example/share.jpg"),
            InviteCallback
        );
    }
    void InviteCallback(IResult result)
    {
        if (result.Cancelled)
        {
        }
        else if (!string.IsNullOrEmpty(result.Error))
        {
        }
        else if (!string.IsNullOrEmpty(result.RawResult))
        {
        }
    }
    public void GetScore()
    {
        // Reads app scores together with each scorer's user data, capped at 100 entries.
        FB.API("/app/scores?fields=score,user.limit(100)", HttpMethod.GET, GetScoreCallback);
    }
    void GetScoreCallback(IResult result)
    {
        // Ranks come from the order of the returned list, starting at 1.
        int Rank = 0;
        if (!string.IsNullOrEmpty(result.RawResult))
        {
            // Deserialize gives MiniJSON types, so "data" is cast to a List and each entry and its
            // "user" to Dictionary<string, object>.
            var dict = Json.Deserialize(result.RawResult) as IDictionary;
            scorelist = (List<System.Object>)dict["data"];

            bool ShowFriendBeatenPopUp = false;

            // Removes rows from an earlier load before this list is added.
            ClearLeaderboards();
            foreach (var score in scorelist)
            {
                var entry = (Dictionary<string, System.Object>)score;
                var user = (Dictionary<string, System.Object>)entry["user"];
                GameObject UserName = Instantiate(ScoreEntry);
                // Each row is parented to the scroll list and takes its position and rotation,
                // with unit scale so the row keeps its prefab size.
                UserName.transform.parent = ScoreScrollList.transform;
                UserName.transform.localPosition = ScoreScrollList.transform.localPosition;
                UserName.transform.localRotation = ScoreScrollList.transform.localRotation;
                UserName.transform.localScale = new Vector3(1, 1, 1);


                // These child names must match the ScoreEntry prefab, or Find returns null and the
                // GetComponent calls below throw.
                Transform FriendFBID = UserName.transform.Find("FriendFBID");
                Transform FriendRank = UserName.transform.Find("FriendRank");
                Transform FriendName = UserName.transform.Find("FriendName");
                Transform FriendScore = UserName.transform.Find("FriendScore");

                Text FriendFBID1 = FriendFBID.gameObject.GetComponent<Text>();
                Text FriendName1 = FriendName.gameObject.GetComponent<Text>();
                Text FriendScore1 = FriendScore.gameObject.GetComponent<Text>();
                Text FriendRank1 = FriendRank.gameObject.GetComponent<Text>();

                Transform UserAvtarTransform = UserName.transform.Find("FriendAvatar");
                Image UserAvatar = UserAvtarTransform.gameObject.GetComponent<Image>();

                Rank = Rank + 1;

                FriendRank1.text = Rank + ".";
                FriendFBID1.text = user["id"].ToString();
                FriendName1.text = user["name"].ToString();
                FriendScore1.text = entry["score"].ToString();

                // The avatar arrives later; the captured UserAvatar is null-checked because the
                // row may be destroyed by a newer load first.
                FB.API("/" + user["id"].ToString() + "/picture?type=square&height=128&width=128", HttpMethod.GET, delegate (IGraphResult pictureResult)
                {
                    if (pictureResult.Texture != null)
                    {
                        
                        // Pictures shorter than 127 pixels are used whole, while larger ones are
                        // cut to the 128x128 bottom-left square.
                        if (pictureResult.Texture.height < 127)
                        {
                            if (UserAvatar != null)
                            {
                                UserAvatar.sprite = Sprite.Create(pictureResult.Texture, new Rect(0, 0, pictureResult.Texture.width, pictureResult.Texture.height), new Vector2());
                            }
                        }
                        else
                        {
                            if (UserAvatar != null)
                            {
                                UserAvatar.sprite = Sprite.Create(pictureResult.Texture, new Rect(0, 0, 128, 128), new Vector2());
                            }
                        }
                    }
                    else
                    {
                        Debug.Log(pictureResult.Error);
                    }
                }, null);


                // Gray marks the player's own row; rank tracking happens only on that row.
                if (strfbid == FriendFBID1.text) { UserName.GetComponent<Image>().color = new Color(0.439f, 0.439f, 0.439f, 1); //constant gray = 0.439 

                    if (PreviousRank == 0)
                    {
                        PreviousRank = Rank;
                    }
                    else
                    {
                        CurrentRank = Rank;

                        // A smaller number is a better rank. Example: previous 4, now 2, so
                        // PreviousRank becomes 2 and the popup is queued.
                        if (CurrentRank < PreviousRank)
                        {
                            PreviousRank = Rank;

                            ShowFriendBeatenPopUp = true;
                        }
                    }
                    
                }                    
            }

            if (ShowFriendBeatenPopUp == true)
            {
                GetFriendBeaten();
            }

            // Half alpha marks the board being shown, and the other tab button returns to full
            // opacity.
            FriendScoreButtonImage.color = new Color(1, 1, 1, 0.5f);
            WorldwideScoreButtonImage.color = new Color(1, 1, 1, 1);
            LoadingIcon.SetActive(false);
        }
        else
        {
            StartCoroutine(ShowNotification("ERROR ON DOWNLOADING SCORE , PLEASE CHECK YOUR INTERNET CONNECTION AND TRY AGAIN"));
            LoadingIcon.SetActive(false);
        }      
    }
    #region Friend Beaten

    void GetFriendBeaten()
    {
        // Targets the row one below the player's new rank: with CurrentRank 2, the friend now at
        // rank 3 is the one just passed.
        int PreMovedRank = CurrentRank + 1;

        foreach (Transform child in ScoreScrollList.transform)
        {
            Transform FriendRank = child.transform.Find("FriendRank");
            Text FriendRank1 = FriendRank.gameObject.GetComponent<Text>();

            string rankText = FriendRank1.text;
            // Strips the trailing dot added when the row was built, so "3." parses as 3.
            rankText = rankText.Substring(0, rankText.Length - 1);

            if (PreMovedRank == int.Parse(rankText)) {

                Transform FriendName = child.transform.Find("FriendName");
                Text FriendName1 = FriendName.gameObject.GetComponent<Text>();

                txtFriendBeaten.text = "YOU BEAT YOUR FRIEND " + FriendName1.text + ".";

                Transform FriendFBID = child.transform.Find("FriendFBID");
                Text FriendFBID1 = FriendFBID.gameObject.GetComponent<Text>();

                print("ScoreFBID : " + FriendFBID1.text);

                FriendBeatenProfilePic.gameObject.SetActive(true);

                FB.API("/" + FriendFBID1.text + "/picture?type=square&height=128&width=128", HttpMethod.GET, delegate (IGraphResult pictureResult)
                {
                    if (pictureResult.Texture != null)
                    {

                        if (pictureResult.Texture.height < 127)
                        {
                            if (FriendBeatenProfilePic != null)
                            {
                                FriendBeatenProfilePic.sprite = Sprite.Create(pictureResult.Texture, new Rect(0, 0, pictureResult.Texture.width, pictureResult.Texture.height), new Vector2());
                            }
                        }
                        else
                        {
                            if (FriendBeatenProfilePic != null)
                            {
                                FriendBeatenProfilePic.sprite = Sprite.Create(pictureResult.Texture, new Rect(0, 0, 128, 128), new Vector2());
                            }
                        }
                    }
                    else
                    {
                        Debug.Log(pictureResult.Error);
                    }
                }, null);

                FriendBeatenPopUp.SetActive(true);
                // Punches the popup in; the completion callback puts the scale back to exactly 1
                // in case the punch ends slightly off.
                FriendBeatenPopUp.transform.DOPunchScale(new Vector3(0.5f, 0.5f, 0.5f), 0.3f, 1, 1f).OnComplete(ShowOnCompletePunchScale);

            }
        }
    }
    void ShowOnCompletePunchScale()
    {
        FriendBeatenPopUp.transform.localScale = new Vector3(1f, 1f, 1f);
    }
    public void FriendBeatenCloseButton()
    {
        // Closing has two steps: a small punch, then a linear shrink to 0.1, then deactivation. A
        // reopen gets scale 1 back from ShowOnCompletePunchScale.
        FriendBeatenPopUp.transform.DOPunchScale(new Vector3(0.1f, 0.1f, 0.1f), 0.3f, 1, 1f).OnComplete(FriendBeatenCloseButton1stCallBack);
    }
    void FriendBeatenCloseButton1stCallBack()
    {
        FriendBeatenPopUp.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.2f).SetEase(Ease.Linear).OnComplete(FriendBeatenCloseButton2ndCallBack);
    }
    void FriendBeatenCloseButton2ndCallBack()
    {
        FriendBeatenPopUp.SetActive(false);
    }




    #endregion
    public void SetScore()
    {
        Dictionary<string, string> score = new Dictionary<string, string>();
        // The Graph API takes form fields as strings, so the integer best score is sent as text.
        score["score"] = GameCore.Player.BestScore.ToString();
        FB.API("me/scores", HttpMethod.POST, SetScoreCallback, score);
    }
    void SetScoreCallback(IResult result)
    {
        // GetScore runs on both paths, so the board still loads the last stored scores after a
        // failed upload.
        if (result.Error != null)
        {
            Debug.Log(result.Error);

            
            StartCoroutine(ShowNotification("ERROR ON UPLOADING SCORE , PLEASE CHECK YOUR INTERNET CONNECTION AND TRY AGAIN"));

            GetScore();
        }
        else
        {
            GetScore();
        }
    }
    public void GetPicture()
    {
        string queryString = "YOUR_FACEBOOK_USER_ID";

        FB.API("/" + queryString + "/picture?type=square&height=128&width=128", HttpMethod.GET, delegate (IGraphResult pictureResult)
        {
            if (pictureResult.Texture != null)
            {
                
            }
            else
            {
                Debug.Log(pictureResult.Error);
            }
        }, null);
    }
    void ClearLeaderboards()
    {
        // Destroy takes effect at the end of the frame, so the children stay listed under
        // ScoreScrollList until then.
        foreach (Transform child in ScoreScrollList.transform)
        {
            Destroy(child.gameObject);
        }
    }
    public void OnScreenShotButtonClicked()
    {
        // When not logged in, a publish-permission login runs first and OnSSLoginComplete
        // continues the share.
        if (FB.IsLoggedIn)
        {
            StartCoroutine(ShareScreenshot());
        }
        else
        {
            var perms = new List<string>() { "publish_actions" };
            FB.LogInWithPublishPermissions(perms, OnSSLoginComplete);
        }
    }
    void OnSSLoginComplete(IResult result)
    {
        if (result.Error != null)
        {
            Debug.Log(result.Error);
            StartCoroutine(ShowNotification("SHARING OF SCREENSHOT FAILED."));
        }
        else
        {
            if (FB.IsLoggedIn)
            {
                // Loads the profile data, the same way a normal login does, before starting the
                // capture.
                FB.API("/me?fields=id,name", HttpMethod.GET, DisplayUsername, null);
                FB.API("/me/picture?type=square&height=128&width=128", HttpMethod.GET, DisplayProfilePic, null);
                StartCoroutine(ShareScreenshot());
            }
        }
    }
    IEnumerator ShareScreenshot()
    {
        // isProcessing is set before the frame wait and cleared after the upload is queued, which
        // spans that wait.
        if (!isProcessing)
        {
            isProcessing = true;

            // ReadPixels needs the frame fully rendered, so the capture waits for the end of the
            // frame.
            yield return new WaitForEndOfFrame();

            // Create a Texture2D
            Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
            // Copies the whole screen; the texture is freed right after PNG encoding because only
            // the bytes are used.
            screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            screenTexture.Apply();

            byte[] dataToSave = screenTexture.EncodeToPNG();
            Destroy(screenTexture);
            // Keeps a local copy named by the capture time, for example 2024-05-01-153000.png,
            // under the persistent data path.
            string destination = Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
            File.WriteAllBytes(destination, dataToSave);

            var wwwForm = new WWWForm();
            wwwForm.AddBinaryData("image", dataToSave, "Screenshot.png");
            // The upload runs in the Init callback; the PNG is sent as a multipart field named
            // "image".
            FB.Init(() =>
                {
                    FB.API("me/photos", HttpMethod.POST, ShareScreenShotCallback, wwwForm);
                }
            );
            isProcessing = false;
        }
    }
    void ShareScreenShotCallback(IResult result)
    {
        if (result.Error != null)
        {
            Debug.Log(result.Error);

            StartCoroutine(ShowNotification("SHARING OF SCREENSHOT FAILED."));
        }
        else
        {
            StartCoroutine(ShowNotification("SCREENSHOT HAS BEEN POSTED TO YOUR WALL SUCCESSFULLY."));
        }
    }
    IEnumerator ShowNotification(string Message)
    {
        // Messages that arrive while one is showing are dropped, not queued.
        if (NotificationIsShowing == false)
        {
            txtNotification.DOTogglePause();
            NotificationIsShowing = true;

            txtNotification.gameObject.SetActive(true);

            txtNotification.text = Message;

            // Starts 100 units below centre, fully transparent, then slides up and fades in over
            // 0.3 seconds before a 3-second hold.
            txtNotification.transform.localPosition = new Vector2(0,-100);
            txtNotification.color = new Color(txtRed, txtGreen, txtBlue, 0f);

            txtNotification.transform.DOLocalMoveY(0, 0.3f).SetEase(Ease.Linear);
            txtNotification.DOColor(new Color(txtRed, txtGreen, txtBlue, 1f), 0.3f).SetEase(Ease.Linear);

            yield return new WaitForSeconds(3f);

            StartCoroutine(HideNotification());
        }
    }
    IEnumerator HideNotification()
    {
        txtNotification.DOTogglePause();
        // Slides up and fades out, then waits 1 second before hiding the object and clearing the
        // flag so a new message can show.
        txtNotification.transform.DOLocalMoveY(100, 0.3f).SetEase(Ease.Linear);
        txtNotification.DOColor(new Color(txtRed, txtGreen, txtBlue, 0f), 0.3f).SetEase(Ease.Linear);

        yield return new WaitForSeconds(1f);
        NotificationIsShowing = false;
        txtNotification.gameObject.SetActive(false);
    }

    #region Global Leaderboard

    public void DisplayWorldwideScores()
    {
        ClearLeaderboards();
        for (int i = 0; i < highscoresList.Length; i++)
        {
            // Shows at most 100 rows, ranks 1 to 100; entries beyond that are the ones
            // DeleteAbove100 removes.
            if (i > 99)
            {
                return;
            }
            GameObject UserName = Instantiate(ScoreEntry);
            UserName.transform.parent = ScoreScrollList.transform;
            UserName.transform.localPosition = ScoreScrollList.transform.localPosition;
            UserName.transform.localRotation = ScoreScrollList.transform.localRotation;
            UserName.transform.localScale = new Vector3(1, 1, 1);


            Transform FriendRank = UserName.transform.Find("FriendRank");
            Transform FriendName = UserName.transform.Find("FriendName");
            Transform FriendScore = UserName.transform.Find("FriendScore");

            Text FriendRank1 = FriendRank.gameObject.GetComponent<Text>();
            Text FriendName1 = FriendName.gameObject.GetComponent<Text>();
            Text FriendScore1 = FriendScore.gameObject.GetComponent<Text>();


            Transform UserAvtarTransform = UserName.transform.Find("FriendAvatar");
            Image UserAvatar = UserAvtarTransform.gameObject.GetComponent<Image>();
            FriendRank1.text = (i + 1) + "."; 
            string top100UserName = highscoresList[i].username;
            // Names stored on the service come back with '+' in place of spaces, so "Player+One"
            // is shown as "Player One".
            top100UserName = top100UserName.Replace("+", " ");
            FriendName1.text = top100UserName;
            FriendScore1.text = highscoresList[i].score.ToString();

            // Each row's fbid doubles as the Graph user id for its avatar request, and the avatar
            // is cropped the same way as on the friends board.
            FB.API("/"+highscoresList[i].fbid+"/picture?type=square&height=128&width=128", HttpMethod.GET, delegate (IGraphResult pictureResult)
            {
                if (pictureResult.Texture != null)
                {
                    
                    if (pictureResult.Texture.height < 127)
                    {
                        if (UserAvatar != null)
                        {
                            UserAvatar.sprite = Sprite.Create(pictureResult.Texture, new Rect(0, 0, pictureResult.Texture.width, pictureResult.Texture.height), new Vector2());
                        }
                    }
                    else
                    {
                        if (UserAvatar != null)
                        {
                            UserAvatar.sprite = Sprite.Create(pictureResult.Texture, new Rect(0, 0, 128, 128), new Vector2());
                        }
                    }
                }
                else
                {
                    Debug.Log(pictureResult.Error);
                }
            }, null);

            if (FB.IsLoggedIn)
            {
                if (strfbid == highscoresList[i].fbid) { UserName.GetComponent<Image>().color = new Color(0.439f, 0.439f, 0.439f, 1); //constant gray = 0.439 



                }
            }
            else
            {
                // Runs once per row, but ShowNotification ignores repeats while one is visible, so
                // a single message appears.
                StartCoroutine(ShowNotification("LOG IN TO FB TO UPLOAD YOUR BEST SCORE TO LEADERBOARDS."));
            }
        }
        WorldwideScoreButtonImage.color = new Color(1, 1, 1, 0.5f);
        FriendScoreButtonImage.color = new Color(1, 1, 1, 1);
        LoadingIcon.SetActive(false);
    }





    public void AddNewHighscore(string fbid, int score, string username)
    {
        StartCoroutine(UploadNewHighscore(fbid, score, username));
    }
    IEnumerator UploadNewHighscore(string fbid, int score, string username)
    {
        int Spacer = 0;

        // Path segments are fbid, score, Spacer (0) and username; fbid and username are
        // URL-escaped, and fbid is the key the delete request later uses.
        WWW www = new WWW(webURL + privateCode + "/add/" + WWW.EscapeURL(fbid) + "/" + score +"/" + Spacer + "/" + WWW.EscapeURL(username));
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            // Both outcomes download the board, so the display refreshes even when the upload
            // fails.
            DownloadHighscores();
        }
        else
        {
            StartCoroutine(ShowNotification("ERROR ON UPLOADING SCORE , PLEASE CHECK YOUR INTERNET CONNECTION AND TRY AGAIN"));
            DownloadHighscores();
        }
    }
    public void DownloadHighscores()
    {
        // Coroutines cannot be started on an inactive GameObject, so the download is skipped while
        // the panel object is off.
        if (this.gameObject.activeSelf)
        {
            StartCoroutine("DownloadHighscoresFromDatabase");
        }
    }
    IEnumerator DownloadHighscoresFromDatabase()
    {
        // The /pipe/ format gives one entry per line, with fields separated by '|'.
        WWW www = new WWW(webURL + publicCode + "/pipe/");
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            FormatHighscore(www.text);
        }
        else
        {
            LoadingIcon.SetActive(false);
            StartCoroutine(ShowNotification("ERROR ON DOWNLOADING SCORE , PLEASE CHECK YOUR INTERNET CONNECTION AND TRY AGAIN"));
        }
    }
    void FormatHighscore(string textStream)
    {
        // Empty lines are dropped, so a blank response gives an empty array and an empty board.
        string[] entries = textStream.Split(new char[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        highscoresList = new Highscore[entries.Length];
        for (int i = 0; i < entries.Length; i++)
        {
            // Field 0 is the fbid, 1 the score and 3 the name; field 2 is not read. Example:
            // "id1|500|0|Player+One" gives score 500.
            string[] entryInfo = entries[i].Split(new char[] { '|' });
            string fbid = entryInfo[0];
            int score = int.Parse(entryInfo[1]);
            string username = entryInfo[3];
            highscoresList[i] = new Highscore(fbid, score,username);
        }


        DeleteAbove100();
    }
    void DeleteAbove100()
    {
        // Sends a delete request for every entry from index 100 on, then draws the board without
        // waiting for the deletes to finish.
        for (int i = 0; i < highscoresList.Length; i++)
        {
            if (i > 99)
            {
                DeleteHighScore(highscoresList[i].fbid);
            }
        }
        DisplayWorldwideScores();
    }
    void DeleteHighScore(string fbid)
    {
        StartCoroutine(DelteHighscoresFromDatabase(fbid));
    }
    IEnumerator DelteHighscoresFromDatabase(string fbid)
    {
        // Deletes by the same escaped fbid key used when the score was added.
        WWW www = new WWW(webURL + privateCode + "/delete/" + WWW.EscapeURL(fbid));
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {

        }
    }


    #endregion

}
