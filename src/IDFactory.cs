/*
 * Issues random nonzero 32-bit IDs: four random bytes are read as a uint and drawn again whenever
 * they come out 0.
 */
using System;

/// <summary>
/// IDを発行するクラス
/// </summary>
public class IDFactory
{
    Random random = new Random();

    /// <summary>
    /// 0以外のランダムなIDを発行する
    /// </summary>
    public uint CreateID()
    {
        byte[] bytes = new byte[4];
        uint id = 0;
        while (id == 0)
        {
            random.NextBytes(bytes);
            id = BitConverter.ToUInt32(bytes, 0);
        }
        return id;
    }
}
