/*
 * Asset holding a mission's plant tasks and its time limit, created from the editor's asset menu.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Yarrrdmen/Mission Task Set")]
public class MissionTaskSet : ScriptableObject
{
    public List<MissionTaskData> Tasks;
    public int MissionTimeLimitInSeconds;

    /// <summary>
    /// New assets start with an empty task list and a 180-second limit, which is three minutes.
    /// </summary>
    public MissionTaskSet()
    {
        Tasks = new List<MissionTaskData>();
        MissionTimeLimitInSeconds = 180;
    }
}
