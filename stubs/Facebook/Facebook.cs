// Stand-in for the Facebook SDK (Facebook.Unity): sign-in, graph calls, sharing and invites.
// A local account (id "1000", name "Local Player") signs in at once; graph calls on "me" answer
// with that account; share and invite are logged and succeed.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult { }

    public interface IGraphResult : IResult { }

    public interface IShareResult : IResult
    {
        string PostId { get; }
    }

    public interface IAppInviteResult : IResult { }

    class Result : ILoginResult, IGraphResult, IShareResult, IAppInviteResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public string RawResult { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; }
        public string PostId { get; set; }

        public Result(Dictionary<string, object> _values)
        {
            ResultDictionary = _values;
            RawResult = JsonConvert.SerializeObject(_values);
        }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string UserId { get; }
        public IEnumerable<string> Permissions { get; }

        internal AccessToken(string _userId, IEnumerable<string> _permissions)
        {
            UserId = _userId;
            Permissions = _permissions.ToList();
        }
    }

    public static class FB
    {
        const string LocalUserId = "1000";
        const string LocalUserName = "Local Player";

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        public static void Init(InitDelegate _onInitComplete, HideUnityDelegate _onHideUnity)
        {
            Debug.Log("[Facebook stand-in] Init");
            IsInitialized = true;
            _onInitComplete();
        }

        public static void ActivateApp()
        {
            Debug.Log("[Facebook stand-in] ActivateApp");
        }

        public static void LogInWithReadPermissions(IEnumerable<string> _permissions, FacebookDelegate<ILoginResult> _callback)
        {
            Debug.Log("[Facebook stand-in] LogInWithReadPermissions: local account " + LocalUserId);
            AccessToken.CurrentAccessToken = new AccessToken(LocalUserId, _permissions);
            _callback(new Result(new Dictionary<string, object> { { "user_id", LocalUserId } }));
        }

        public static void LogOut()
        {
            Debug.Log("[Facebook stand-in] LogOut");
            AccessToken.CurrentAccessToken = null;
        }

        /// <summary>
        /// Answers "me" (with or without a leading slash) with the requested fields of the local
        /// account; the id is always given. Any other path answers an error.
        /// </summary>
        public static void API(string _query, HttpMethod _method, FacebookDelegate<IGraphResult> _callback, IDictionary<string, string> _formData)
        {
            Debug.Log("[Facebook stand-in] API " + _method + " " + _query);
            string[] parts = _query.TrimStart('/').Split('?');
            if (parts[0] != "me" || !IsLoggedIn) {
                _callback(new Result(new Dictionary<string, object>()) { Error = "Unknown path or not logged in: " + _query });
                return;
            }

            Dictionary<string, object> account = new Dictionary<string, object> { { "id", LocalUserId } };
            string fields = parts.Length > 1 ? parts[1].Split('&').Where(p => p.StartsWith("fields=")).Select(p => p.Substring(7)).FirstOrDefault() : null;
            foreach (string field in (fields ?? "id,name").Split(',')) {
                if (field == "name") { account["name"] = LocalUserName; }
            }
            _callback(new Result(account));
        }

        public static void ShareLink(Uri _contentURL, string _contentTitle, string _contentDescription, Uri _photoURL, FacebookDelegate<IShareResult> _callback)
        {
            Debug.Log("[Facebook stand-in] ShareLink " + _contentURL);
            _callback(new Result(new Dictionary<string, object> { { "link", _contentURL.ToString() } }));
        }

        public static class Mobile
        {
            public static void AppInvite(Uri _appLinkUrl, Uri _previewImageUrl, FacebookDelegate<IAppInviteResult> _callback)
            {
                Debug.Log("[Facebook stand-in] AppInvite " + _appLinkUrl);
                _callback(new Result(new Dictionary<string, object> { { "app_link", _appLinkUrl.ToString() } }));
            }
        }
    }
}
