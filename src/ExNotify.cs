/*
 * A global publish-subscribe hub. Listeners register a callback and an owner object under a
 * CLIENT_NOTIFI_ID. SendNotification then calls every callback for that ID synchronously, with the
 * argument wrapped in a NotifyArgs. Storing the owner lets UnRegisterNotify drop all of one
 * owner's callbacks together.
 */
using System.Collections.Generic;

//用户传值(枚举，通知的内容[GameObject,object,string...])
class NotifyContext
{
    public object Observer;
    public ExNotify.NotificationEventHandler Callback;
    public NotifyContext(ExNotify.NotificationEventHandler callback, object observer)
    {
        this.Callback = callback;
        this.Observer = observer;
    }
};

public class NotifyArgs
{
    //通知ID
    public CLIENT_NOTIFI_ID NotifyID;
    //通知参数
    public object Args;
};

public class ExNotify : Singleton<ExNotify>
{
    public void RegisterNotify(CLIENT_NOTIFI_ID notifyID, NotificationEventHandler callback, object observer)
    {
        List<NotifyContext> coderContextList;
        if (!mClientNotifyDict.TryGetValue(notifyID, out coderContextList))
        {
            coderContextList = new List<NotifyContext>();
            mClientNotifyDict[notifyID] = coderContextList;
        }
        else if (coderContextList.FindAll(p => { return p.Callback == callback && p.Observer == observer; }).Count > 0)
        {
            // The same callback-and-owner pair is never stored twice, because delegates compare
            // equal when their method and target match.
            return;
        }
        coderContextList.Add(new NotifyContext(callback, observer));
    }

    public void UnRegisterNotify(CLIENT_NOTIFI_ID notifyID, object observer)
    {
        List<NotifyContext> coderContextList;
        if (mClientNotifyDict.TryGetValue(notifyID, out coderContextList))
        {
            // A null observer removes every listener for this ID, not only listeners that have no
            // owner.
            if (observer == null)
            {
                mClientNotifyDict.Remove(notifyID);
                return;
            }
            coderContextList.RemoveAll(p =>
            {
                return p.Observer == observer;
            });
        }
    }

    public void SendNotification(CLIENT_NOTIFI_ID notifyID)
    {
        // Listeners receive an empty NotifyArgs as Args, not null.
        SendNotification(notifyID, new NotifyArgs());
    }

    public void SendNotification(CLIENT_NOTIFI_ID notifyID, params object[] args)
    {
        // Typing the array as object sends the call to the object overload. Passing args directly
        // would select this params overload again and recurse. Listeners get the object[] in Args.
        object obj = args;
        SendNotification(notifyID, obj);
    }

    /// <summary>
    /// 发送通知
    /// 
    /// 
    /// </summary>
    public void SendNotification(CLIENT_NOTIFI_ID notifyID, object arg)
    {
        List<NotifyContext> coderContextList;
        if (mClientNotifyDict.TryGetValue(notifyID, out coderContextList))
        {
            // Created only when the ID has listeners. All callbacks share this one instance and
            // run in registration order.
            NotifyArgs LMenssageObject = new NotifyArgs();
            LMenssageObject.NotifyID = notifyID;
            LMenssageObject.Args = arg;
            // The loop walks a copy, so a callback that unregisters listeners doesn't shift the
            // rest; a listener removed by an earlier callback of this round is skipped.
            foreach (NotifyContext context in coderContextList.ToArray())
            {
                if (coderContextList.Contains(context))
                {
                    context.Callback(LMenssageObject);
                }
            }
        }
    }

    /// <summary>
    /// 通知集合
    /// </summary>
    private Dictionary<CLIENT_NOTIFI_ID, List<NotifyContext>> mClientNotifyDict = new Dictionary<CLIENT_NOTIFI_ID, List<NotifyContext>>();

    /// <summary>
    /// 通知回调
    /// </summary>
    public delegate void NotificationEventHandler(NotifyArgs notification);
} 
