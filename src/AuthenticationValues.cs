/*
 * Declares authentication modes, byte keys for the encryption data parameters, and encryption
 * modes, with datagram encryption numbered 10.
 */
using ExitGames.Client.Photon;
using UnityEngine;


public enum AuthModeOption
{
    Auth,
    AuthOnce, 
    AuthOnceWss,
}

public static class EncryptionDataParameters
{
    public const byte Mode = 0;
    public const byte Secret1 = 1;
    public const byte Secret2 = 2;
}

public enum EncryptionMode
{
    PayloadEncryption, 
    DatagramEncryption = 10 
};
