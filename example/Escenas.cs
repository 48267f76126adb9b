// The scenes of the game, built in code as their scene files would hold them: one static method a
// scene, named as the scene (the other parts of this partial class are in Escenas*.cs).
using UnityEngine;

public static partial class Escenas
{
}
