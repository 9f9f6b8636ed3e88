// Stand-in for the Unity editor's namespace (UnityEditor). The game's scripts only name it in a using
// directive; no editor code runs in the game.
namespace UnityEditor { }
