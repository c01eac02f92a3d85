/*
 * Contract for managers that expose Startup and report one of three lifecycle states.
 */
using UnityEngine;

public interface IGameManager
{
    ManagerStatus status { get; }

    void Startup();
}

public enum ManagerStatus
{
    Shutdown,
    Initializing,
    Started
}
