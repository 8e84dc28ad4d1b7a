using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The leaderboard stand-in runs on a loopback port; the game's fixed URL reaches it through the proxy setting.</summary>
    public class FacebookTests : GameTest
    {
        /// <summary>
        /// Port 0 lets the system pick a free port; the constructor reads the port it chose from
        /// LocalEndpoint.
        /// </summary>
        readonly TcpListener server = LeaderboardServer.Start(0);

        public FacebookTests()
        {
            HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
            // One extra friend, who shows up on the friends board as Ann with 5 points; Dispose
            // removes the variable again.
            Environment.SetEnvironmentVariable("FB_OTHER_SCORES", "200000000000009:Ann:5");
            Start();
            // Lets the scene run a second of startup before any test clicks.
            runner.Wait(1);
        }

        void Add(string name, int score, string text)
        {
            using (var client = new HttpClient()) client.GetStringAsync("http://dreamlo.com/lb/code/add/" + name + "/" + score + "/0/" + text).Wait();
        }

        string[] Rows()
        {
            // Gives one string per row, in child order: the rank, name and score texts joined by
            // spaces. It adds ' <' when the row image's red is below 0.5, the mark the tests
            // expect on the local player's row.
            return scene.scoreList.Cast<Transform>().Select(r => string.Join(" ", new[] { "FriendRank", "FriendName", "FriendScore" }.Select(n => r.Find(n).GetComponent<UnityEngine.UI.Text>().text))
                + (r.GetComponent<UnityEngine.UI.Image>().color.r < 0.5f ? " <" : "")).ToArray();
        }

        [Fact]
        public void TheLeaderboardSlidesInWithTheBlackBackgroundAndBack()
        {
            runner.Click("FacebookShareController.BackButton");
            runner.Wait(1);
            // After a second, the back button has parked the board off-screen at x = -900.
            Assert.Equal(-900, scene.leaderboardHolder.transform.localPosition.x, 3);
            runner.Click("FacebookShareController.Show");
            // At 0.4 seconds the board is still between -900 and 0, and by 0.6 it has arrived. So
            // the slide takes longer than 0.4 seconds and ends by 0.6.
            runner.Wait(0.4f);
            Assert.True(scene.leaderboardHolder.activeSelf && scene.facebook.BlackBG.activeSelf);
            Assert.InRange(scene.leaderboardHolder.transform.localPosition.x, -899, -1);
            runner.Wait(0.2f);
            Assert.Equal(0, scene.leaderboardHolder.transform.localPosition.x, 3);
            runner.Click("FacebookShareController.BackButton");
            runner.Wait(0.6f);
            Assert.Equal(-900, scene.leaderboardHolder.transform.localPosition.x, 3);
            Assert.False(scene.facebook.BlackBG.activeSelf);
        }

        [Fact]
        public void TheWorldwideBoardListsTheServersEntries_UploadsTheBestWhenLoggedIn_KeepsOneHundred()
        {
            Add("300000000000001", 8, "Zoe+Q");
            Add("300000000000002", 3, "Bo");
            runner.Click("FacebookShareController.Show");
            runner.Wait(0.5f);
            // Before login, the board lists only the two entries from Add, highest first.
            Assert.Equal(new[] { "1. Zoe Q 8", "2. Bo 3" }, Rows());
            Assert.Equal("LOG IN TO FB TO UPLOAD YOUR BEST SCORE TO LEADERBOARDS.", scene.notification.text);

            // Logging in with a score of 5 uploads it, so it ranks between 8 and 3 and carries the
            // ' <' mark.
            GameCore.Player.Score = 5;
            runner.Click("FacebookShareController.FBLoginButton");
            runner.Wait(0.1f);
            runner.Click("FacebookShareController.DisplayWorldwideScoresButton");
            runner.Wait(0.1f);
            Assert.Equal(new[] { "1. Zoe Q 8", "2. Local Player 5 <", "3. Bo 3" }, Rows());

            // Scores 10 to 109 bring the server to 103 entries. Both the board and the server's
            // pipe listing hold only 100, topped by the 109 entry.
            for (int i = 10; i < 110; i++) Add("4000000000000" + i, i, "P" + i);
            runner.Click("FacebookShareController.DisplayWorldwideScoresButton");
            runner.Wait(0.1f);
            Assert.Equal(100, Rows().Length);
            Assert.Equal("1. P109 109", Rows()[0]);
            using (var client = new HttpClient())
                Assert.Equal(100, client.GetStringAsync("http://dreamlo.com/lb/code/pipe").Result.Split('\n', StringSplitOptions.RemoveEmptyEntries).Length);
        }

        [Fact]
        public void AnUnreachableServerShowsTheErrorNotification_OnDownloadAndOnUpload()
        {
            // Stopping the listener first makes both the download on Show and the later upload
            // fail.
            server.Stop();
            runner.Click("FacebookShareController.Show");
            runner.Wait(0.5f);
            Assert.Empty(Rows());
            Assert.StartsWith("ERROR ON DOWNLOADING SCORE", scene.notification.text);

            GameCore.Player.Score = 5;
            runner.Click("FacebookShareController.FBLoginButton");
            runner.Wait(5);
            runner.Click("FacebookShareController.DisplayWorldwideScoresButton");
            runner.Wait(0.5f);
            Assert.StartsWith("ERROR ON UPLOADING SCORE", scene.notification.text);
            // The loading icon must be hidden again after the failed upload.
            Assert.False(scene.facebook.LoadingIcon.activeSelf);
        }

        [Fact]
        public void LoginShowsNameAndPictureAndSwapsTheButtons_LogoutClearsThem()
        {
            runner.Click("FacebookShareController.FBLoginButton");
            runner.Wait(0.1f);
            Assert.Equal("Local Player", scene.username.text);
            Assert.Equal("picture of 100000000000001", scene.facebook.ProfilePic.sprite.name);
            Assert.False(scene.facebook.LogInButton.activeSelf);
            Assert.True(scene.facebook.LogOutButton.activeSelf);

            runner.Click("FacebookShareController.FBLogoutButton");
            // Logout takes effect at once, with no wait before these checks.
            Assert.Equal("", scene.username.text);
            Assert.Same(scene.facebook.BlankUserPic, scene.facebook.ProfilePic.sprite);
            Assert.True(scene.facebook.LogInButton.activeSelf);
            Assert.False(scene.facebook.LogOutButton.activeSelf);
            Assert.Empty(Rows());
        }

        [Fact]
        public void TheFriendsBoardRanksTheFriendsAndTellsWhenAFriendIsBeaten()
        {
            // Before login, the friends button only posts this notice.
            runner.Click("FacebookShareController.DisplayFriendsScoresButton");
            Assert.Equal("LOG IN TO FB TO SEE FRIENDS SCORE", scene.notification.text);
            runner.Wait(5);

            // A score of 3 against Ann's 5 ranks the player second and raises no popup. A score of
            // 7 moves the player first and names Ann as beaten.
            GameCore.Player.Score = 3;
            runner.Click("FacebookShareController.FBLoginButton");
            runner.Wait(0.1f);
            runner.Click("FacebookShareController.DisplayFriendsScoresButton");
            runner.Wait(0.1f);
            Assert.Equal(new[] { "1. Ann 5", "2. Local Player 3 <" }, Rows());
            Assert.False(scene.facebook.FriendBeatenPopUp.activeSelf);

            GameCore.Player.Score = 7;
            runner.Click("FacebookShareController.DisplayFriendsScoresButton");
            runner.Wait(0.1f);
            Assert.Equal(new[] { "1. Local Player 7 <", "2. Ann 5" }, Rows());
            Assert.False(scene.facebook.LoadingIcon.activeSelf);
            Assert.True(scene.facebook.FriendBeatenPopUp.activeSelf);
            Assert.Equal("YOU BEAT YOUR FRIEND Ann.", scene.facebook.txtFriendBeaten.text);
            runner.Click("FacebookShareController.FriendBeatenCloseButton");
            // Closing the popup hides it within 0.6 seconds.
            runner.Wait(0.6f);
            Assert.False(scene.facebook.FriendBeatenPopUp.activeSelf);
        }

        [Fact]
        public void ShareInviteAndScreenshotComplete()
        {
            runner.Click("FacebookShareController.Share");
            runner.Click("FacebookShareController.Invite");
            runner.Click("FacebookShareController.OnScreenShotButtonClicked");
            runner.Wait(0.1f);
            var printed = Printed();
            Assert.Contains("[fb] shared", printed);
            Assert.Contains("[fb] invite sent", printed);
            Assert.Contains("[fb] photo uploaded", printed);
            // Single fails unless exactly one PNG file was written to the data folder.
            var png = Directory.GetFiles(dataPath, "*.png").Single();
            Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(png).Take(4));
            Assert.Equal("SCREENSHOT HAS BEEN POSTED TO YOUR WALL SUCCESSFULLY.", scene.notification.text);
        }

        /// <summary>
        /// The variable is cleared so later tests do not get Ann as a friend. base.Dispose runs
        /// last, after the server is down.
        /// </summary>
        public override void Dispose()
        {
            server.Stop();
            Environment.SetEnvironmentVariable("FB_OTHER_SCORES", null);
            base.Dispose();
        }
    }
}
