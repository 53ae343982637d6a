using UnityEngine;
/// <summary>
/// Example script of MagicCloset's events.
/// </summary>
public class RoomsEventsExample : MonoBehaviour {
    /// <summary>
    /// Example function being called by MagicCloset's "StartedRoomTransition" event.    
    /// </summary>
    /// <param name="currentRoom"> Current room after starting the transition. </param>
    /// <param name="previousRoom"> Previous room before the transition started. </param>
    public void StartedRoomTransition(int currentRoom, int previousRoom) {
        // Logs the room indices when a room transition starts.
        Debug.Log(string.Format("Started Room Transition - Current Room:{0} - Previous Room:{1}", currentRoom, previousRoom));
    }

    /// <summary>
    /// Example function being called by MagicCloset's "FinishedRoomTransition" event.
    /// </summary>
    /// <param name="currentRoom"> Current room after finishing the transition. </param>
    /// <param name="previousRoom"> Previous room before the transition. </param>
    public void FinishedRoomTransition(int currentRoom, int previousRoom) {
        // Logs the room indices once the transition has finished.
        Debug.Log(string.Format("Finished Room Transition - Current Room:{0} - Previous Room:{1}", currentRoom, previousRoom));
    }
}
