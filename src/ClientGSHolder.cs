/*
 * Scene-wide singleton that keeps references to the client interface and the level manager and
 * returns them through plain getters.
 */
using MoreMountains.CorgiEngine;
using UnityEngine;

public class ClientGSHolder : SingletonMB<ClientGSHolder>
{
    public IClientGS clientGS;
    public ILevelManager server;

    public IClientGS GetClientGS()
    {
        return clientGS;
    }

    public ILevelManager GetServer()
    {
        return server;
    }
}
