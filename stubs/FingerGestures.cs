// Stand-in for the FingerGestures input plug-in: the host raises finger-move events from the drags it plays.
using UnityEngine;

public static class FingerGestures
{
    public delegate void FingerMoveEventHandler(int fingerIndex, Vector2 fingerPos);
    public static event FingerMoveEventHandler OnFingerMoveBegin, OnFingerMove, OnFingerMoveEnd;

    public static void MoveBegin(int finger, Vector2 position) => OnFingerMoveBegin?.Invoke(finger, position);
    public static void Move(int finger, Vector2 position) => OnFingerMove?.Invoke(finger, position);
    public static void MoveEnd(int finger, Vector2 position) => OnFingerMoveEnd?.Invoke(finger, position);
}
