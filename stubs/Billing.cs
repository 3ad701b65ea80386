// Stand-ins for the stores' billing (Google Play and Apple in-app purchase): each request is printed and
// answered unpaid, so nothing is granted.
using UnityEngine;

public class Google_InApp_billing
{
    static Google_InApp_billing instance = new Google_InApp_billing();

    public static Google_InApp_billing Instatce
    {
        get { return instance; }
    }

    public void Pay(string product, string payload)
    {
        Debug.Log("[billing] Google Play: pay " + product + " (" + payload + "): unpaid");
    }
}

public class Apple_InApp
{
    static Apple_InApp instance = new Apple_InApp();

    public static Apple_InApp Instatce()
    {
        return instance;
    }

    public void Pay(string product)
    {
        Debug.Log("[billing] App Store: pay " + product + ": unpaid");
    }
}
