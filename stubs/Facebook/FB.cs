// Stand-in for the Facebook SDK: FB answers from its own memory (a local player, scores, uploads) and calls back on the next frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using Facebook.MiniJSON;

namespace Facebook.Unity
{
    public interface IFacebookCallbackHandler { }

    public interface IAppInviteResult : IResult { }

    public class AccessToken
    {
        public AccessToken(string tokenString, string userId)
        {
            TokenString = tokenString;
            UserId = userId;
        }

        public string TokenString { get; private set; }
        public string UserId { get; private set; }
    }

    /// <summary>The answer to every FB call: an error (Error set, RawResult null) or a success (Error null).</summary>
    public class Result : IGraphResult, ILoginResult, IAppLinkResult, IShareResult, IAppInviteResult
    {
        Result() { }

        internal static Result Failure(string error) { return new Result { Error = error }; }

        internal static Result Success(object json)
        {
            var raw = JsonSerializer.Serialize(json);
            return new Result { RawResult = raw, ResultDictionary = Json.Deserialize(raw) as Dictionary<string, object> };
        }

        public string Error { get; private set; }
        public IDictionary<string, object> ResultDictionary { get; private set; }
        public string RawResult { get; private set; }
        /// <summary>
        /// This is always false here, whereas the SDK's results report true when the user cancels a
        /// dialog.
        /// </summary>
        public bool Cancelled { get { return false; } }

        public IList<object> ResultList { get; private set; }
        public UnityEngine.Texture2D Texture { get; internal set; }
        public AccessToken AccessToken { get; internal set; }
        public string Url { get; internal set; }
        public string TargetUrl { get; internal set; }
        public string Ref { get; private set; }
        public IDictionary<string, object> Extras { get; private set; }
        public string PostId { get; internal set; }
    }

    public static class FB
    {
        class Score
        {
            public string Id, Name;
            public long Value;
        }

        static string userId, userName;
        static readonly List<Score> scores = new List<Score>();
        internal static readonly List<byte[]> photos = new List<byte[]>();
        static int posts;

        static UnityEngine.GameObject runner;
        static readonly List<Action> pending = new List<Action>();

        public static bool IsLoggedIn { get { return userId != null; } }

        /// <summary>Answers come back on the next frame, as the SDK's do, through a hidden behaviour.</summary>
        static void Later(Action answer)
        {
            if (runner == null)
            {
                pending.Clear();
                runner = new UnityEngine.GameObject("[FB]");
                runner.AddComponent<Answers>();
            }
            pending.Add(answer);
        }

        class Answers : UnityEngine.MonoBehaviour
        {
            void Update()
            {
                var due = pending.ToArray();
                pending.Clear();
                foreach (var answer in due) answer();
            }
        }

        static string Env(string name, string fallback)
        {
            var value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        static string NewId() { return (200000000000000 + ++posts).ToString(CultureInfo.InvariantCulture); }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            Console.WriteLine("[fb] initialized");
            // Init only logs and calls back on the next frame; onHideUnity is never called.
            if (onInitComplete != null) Later(() => onInitComplete());
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            // Login happens at once as the user named by FB_USER_ID and FB_USER_NAME, with no
            // dialog and the permissions ignored, whereas the SDK asks the player to log in.
            userId = Env("FB_USER_ID", "100000000000001");
            userName = Env("FB_USER_NAME", "Local Player");
            Console.WriteLine("[fb] logged in as " + userName);
            var token = new AccessToken("stand-in-token-" + userId, userId);
            var result = Result.Success(new Dictionary<string, object> { { "user_id", userId }, { "access_token", token.TokenString } });
            result.AccessToken = token;
            if (callback != null) Later(() => callback(result));
        }

        public static void LogOut()
        {
            userId = userName = null;
            Console.WriteLine("[fb] logged out");
        }

        /// <summary>formData: null, a Dictionary&lt;string, string&gt; or a UnityEngine.WWWForm.</summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, object formData = null)
        {
            // Only GET me, GET {id}/picture, POST me/scores, GET app/scores and POST me/photos are
            // answered, from memory, and any other request fails, whereas the SDK sends every
            // query to the Graph API.
            var result = Graph(query ?? "", method, formData);
            if (callback != null) Later(() => callback(result));
        }

        static Result Graph(string query, HttpMethod method, object formData)
        {
            var path = query.TrimStart('/');
            int q = path.IndexOf('?');
            if (q >= 0) path = path.Substring(0, q);
            var parts = path.Split('/');

            if (method == HttpMethod.GET && path == "me")
            {
                if (!IsLoggedIn) return Failure(path, "not logged in");
                return Result.Success(new Dictionary<string, object> { { "id", userId }, { "name", userName } });
            }
            if (method == HttpMethod.GET && parts.Length == 2 && parts[1] == "picture" && parts[0] != "")
            {
                if (parts[0] == "me" && !IsLoggedIn) return Failure(path, "not logged in");
                var id = parts[0] == "me" ? userId : parts[0];
                var picture = Result.Success(new Dictionary<string, object> { { "id", id } });
                // The picture is a blank 128 by 128 texture, not the profile image.
                picture.Texture = new UnityEngine.Texture2D(128, 128) { name = "picture of " + id };
                return picture;
            }
            if (method == HttpMethod.POST && path == "me/scores")
            {
                if (!IsLoggedIn) return Failure(path, "not logged in");
                var form = formData as Dictionary<string, string>;
                string text;
                long value;
                if (form == null || !form.TryGetValue("score", out text) || !long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                    return Failure(path, "a score is required");
                var score = scores.FirstOrDefault(s => s.Id == userId);
                if (score == null) scores.Add(score = new Score { Id = userId });
                score.Name = userName;
                score.Value = value;
                Console.WriteLine("[fb] score " + value + " saved for " + userName);
                return Result.Success(new Dictionary<string, object> { { "success", true } });
            }
            if (method == HttpMethod.GET && path == "app/scores")
            {
                var all = new List<Score>(scores);
                // Scores from FB_OTHER_SCORES join the stored ones; a stored id keeps its own
                // entry over the same id there.
                foreach (var other in OtherScores())
                    if (!all.Any(s => s.Id == other.Id)) all.Add(other);
                var data = all.OrderByDescending(s => s.Value).Select(s => new Dictionary<string, object>
                {
                    { "score", s.Value },
                    { "user", new Dictionary<string, object> { { "id", s.Id }, { "name", s.Name } } },
                }).ToList();
                return Result.Success(new Dictionary<string, object> { { "data", data } });
            }
            if (method == HttpMethod.POST && path == "me/photos")
            {
                if (!IsLoggedIn) return Failure(path, "not logged in");
                var form = formData as UnityEngine.WWWForm;
                byte[] image;
                if (form == null || !form.binaryData.TryGetValue("image", out image)) return Failure(path, "an image is required");
                photos.Add(image);
                var id = NewId();
                Console.WriteLine("[fb] photo uploaded (" + image.Length + " bytes) id " + id);
                return Result.Success(new Dictionary<string, object> { { "id", id } });
            }
            return Failure(path, "unsupported request " + method + " /" + path);
        }

        static Result Failure(string path, string message) { return Result.Failure("/" + path + ": " + message); }

        /// <summary>FB_OTHER_SCORES: "id:name:score;id:name:score"; malformed items are skipped.</summary>
        static List<Score> OtherScores()
        {
            var list = new List<Score>();
            foreach (var item in Env("FB_OTHER_SCORES", "").Split(';'))
            {
                var fields = item.Split(':');
                long value;
                if (fields.Length == 3 && fields[0].Trim() != "" && long.TryParse(fields[2].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                    list.Add(new Score { Id = fields[0].Trim(), Name = fields[1].Trim(), Value = value });
            }
            return list;
        }

        public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback)
        {
            var url = Env("FB_APP_LINK", "");
            var result = Result.Success(new Dictionary<string, object> { { "url", url } });
            result.Url = url;
            result.TargetUrl = url;
            if (callback != null) Later(() => callback(result));
        }

        public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture, string mediaSource, FacebookDelegate<IShareResult> callback)
        {
            // Nothing is posted: the link, texts and picture are ignored, and a made-up post id
            // comes back.
            var postId = (userId ?? "0") + "_" + NewId();
            Console.WriteLine("[fb] shared " + link);
            var result = Result.Success(new Dictionary<string, object> { { "id", postId } });
            result.PostId = postId;
            if (callback != null) Later(() => callback(result));
        }

        public static class Mobile
        {
            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl, FacebookDelegate<IAppInviteResult> callback)
            {
                Console.WriteLine("[fb] invite sent " + appLinkUrl);
                // This always reports a completed invite and shows no dialog.
                var result = Result.Success(new Dictionary<string, object> { { "didComplete", true } });
                if (callback != null) Later(() => callback(result));
            }
        }
    }
}
