/*
 * Holds the transport chosen for the game in one static enum field, starting at defaultType and
 * set through SetSelectedTransport.
 */
using UnityEngine;
 public static class TransportManager
{
    public enum Transports
    {
        defaultType,HelicopterType1, HelicopterType2, HelicopterType3, HelicopterType4, HelicopterType5
    }

    public static void SetSelectedTransport(Transports transport)
    {
        selectedTransport = transport;
    }

    public static Transports selectedTransport=Transports.defaultType;

}
