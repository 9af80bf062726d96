/*
 * Declares the callback delegates, enums and result interfaces of the Facebook Unity API that the
 * game codes against. Every result type extends IResult, which carries the error text, the parsed
 * dictionary, the raw response and a cancelled flag. Specialised results add their own fields,
 * such as a login's access token, a share's post id or an app request's recipients.
 * FacebookDelegate is constrained to IResult, so a callback always receives one of these types.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void InitDelegate();

    public enum HttpMethod
    {
        GET = 0,
        POST = 1,
        DELETE = 2,
    }

    public enum OGActionType
    {
        SEND = 0,
        ASKFOR = 1,
        TURN = 2,
    }

    public enum ShareDialogMode
    {
        AUTOMATIC = 0,
        NATIVE = 1,
        WEB = 2,
        FEED = 3,
    }

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface IAppLinkResult : IResult
    {
        string Url { get; }
        string TargetUrl { get; }
        string Ref { get; }
        IDictionary<string, object> Extras { get; }
    }

    public interface IAppRequestResult : IResult
    {
        string RequestID { get; }
        IEnumerable<string> To { get; }
    }

    public interface IGraphResult : IResult
    {
        IList<object> ResultList { get; }
        Texture2D Texture { get; }
    }

    public interface IGroupCreateResult : IResult
    {
        string GroupId { get; }
    }

    /// <summary>
    /// Only code in this assembly can see this type; it adds a callback id on top of the IResult
    /// fields.
    /// </summary>
    internal interface IInternalResult : IResult
    {
        string CallbackId { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IShareResult : IResult
    {
        string PostId { get; }
    }
}
