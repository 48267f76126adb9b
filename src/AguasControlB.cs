using UnityEngine;

/// <summary>
/// Water state shared by the sides of a basin piece: which sides exist (origen1..origen5, set by
/// AguaControlCubB/AguaControlCubC) and which side owns the water (hayOrigen, set by FuenteCubetaB).
/// </summary>
public class AguasControlB : MonoBehaviour {
	public bool origen1, origen2, origen3, origen4, origen5;
	public int hayOrigen;
	public string hayColor;
	public bool llenadoTerminado;
	public string colorCubeta;
}
