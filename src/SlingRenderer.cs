/*
 * Draws each sling band as a two-point LineRenderer between a start and an end transform with the
 * same index. Start creates one child line object per pair with the configured width, material,
 * sorting and layer. Update rewrites both ends every frame, so the bands follow their moving
 * anchor points.
 */
using UnityEngine;


/// <summary>
/// Renders the sling with a LineRenderer.
/// </summary>
internal sealed class SlingRenderer : MonoBehaviour 
{
	
	[SerializeField]
	private Material m_LineMaterial;

	[SerializeField]
	private float m_Width = 0.03f;

	[SerializeField]
	private string m_SortingLayer = "Default";

	[SerializeField]
	private int m_SortingOrder;

	[SerializeField]
	private string m_Layer = "Default";

	[SerializeField]
	private Transform[] m_StartPoints;

	[SerializeField]
	private Transform[] m_EndPoints;

	private LineRenderer[] m_LineRenderers;


	// Use this for initialization
	void Start () 
	{
		// Start and end arrays must pair up one to one; on a mismatch, it logs an error and
		// creates no renderers.
		if(m_StartPoints.Length != m_EndPoints.Length)
		{
			Debug.LogError("Start and end points count must be equals!");
			return;
		}
		
		m_LineRenderers = new LineRenderer[m_EndPoints.Length];

		for(int i=0; i<m_LineRenderers.Length; ++i)
		{
			GameObject lrGO = new GameObject();
			
			m_LineRenderers[i] = lrGO.AddComponent<LineRenderer>();
			m_LineRenderers[i].SetWidth(m_Width, m_Width);
			m_LineRenderers[i].material = m_LineMaterial;
			m_LineRenderers[i].sortingLayerName = m_SortingLayer;
			m_LineRenderers[i].sortingOrder = m_SortingOrder;
			m_LineRenderers[i].gameObject.layer = LayerMask.NameToLayer(m_Layer);
			// Parenting keeps the generated line objects grouped under, and destroyed with, this
			// object.
			lrGO.transform.SetParent(transform);
		}	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Positions are reassigned every frame because LineRenderer points do not follow the
		// transforms.
		for(int i=0; i<m_EndPoints.Length; ++i)
			m_LineRenderers[i].SetPositions(new Vector3[2]{m_StartPoints[i].position, m_EndPoints[i].position});
	}
}
