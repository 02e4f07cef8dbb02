/*
 * Implements Packet.IPacketListener with every callback left empty, so each packet, event, token,
 * tag, code, pair, frame, envelope, key, title and value delivered here is accepted and ignored.
 */
using System;
using UnityEngine;


public class MessageHandler : Packet.IPacketListener
{
    public void HandlePacketObject(Packet packet)
    {
    }

    public void HandlePacketBody(Packet packet)
    {
    }

    /// <summary>
    /// Both the named and the tagged event callbacks receive a play name and packet data, but
    /// neither one reads them.
    /// </summary>
    public void HandleNamedEvent(String playname, Packet.PacketData data)
    {
        
    }

    public void HandleToken(String scenename)
    {

    }

    public void HandleTag(String buttonname)
    {

    }

    public void HandleCode(String value)
    {
    }

    public void HandlePair(String first, String second)
    {

    }

    public void HandleFrame(Packet packet)
    {
    }

    public void HandleEnvelope(Packet packet)
    {
    }

    public void HandleTaggedEvent(String playname, Packet.PacketData data)
    {
    }

    public void HandleKey(String scenename)
    {
    }

    public void HandleTitle(String value)
    {
    }

    public void HandleValue(String value)
    {
    }

    public void HandleLabeledPair(String first, String second)
    {
    }
}
