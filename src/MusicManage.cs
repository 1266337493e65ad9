/*
 * Adds only an empty constructor to what it inherits from SoundBase.
 */
using UnityEngine;

public class MusicManage : SoundBase 
{
    public MusicManage()
    {
    }
}
