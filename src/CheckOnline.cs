using UnityEngine;

// Shows one message each time the network is lost.
public class CheckOnline : MonoBehaviour
{
    private bool isOffline;

    void Update()
    {
        bool offline = Application.internetReachability == NetworkReachability.NotReachable;
        if (offline && !isOffline)
        {
            MessageMgr.Instance.CreateMessageTextureUI("No Network", "Please check your connection.", new int[0]);
        }
        isOffline = offline;
    }
}
