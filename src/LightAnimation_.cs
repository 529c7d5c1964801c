/*
 * Pulses the alpha of every material on the MeshRenderer. Over time seconds it steps from a_start
 * down to a_end, over the next time seconds it steps back up, then it restarts. Particle shaders
 * take the alpha on _TintColor; other shaders take it on the main color.
 */
using UnityEngine;

/// <summary>
/// 闪烁动画
/// </summary>
public class LightAnimation_ : MonoBehaviour {

	private float t ;
	private float tt ;
	public float a_start;
	public float a_end ;
	public float time;
	private float c;
	private Material[] mat;
	
	void Start () {
		t = 0;
		c = a_start;
		// The step is fixed from the first frame's deltaTime; e.g. a_start 1, a_end 0, time 1 and
		// 0.02 s give 0.02 per frame, and the clamps below stop overshoot when frame times vary.
		tt = (a_start-a_end)/time*Time.deltaTime;	
		MeshRenderer mes =gameObject.GetComponent<MeshRenderer>();
		mat = new Material[mes.materials.Length];
		for(int i= 0 ;i<mes.materials.Length;i++)
		{
			mat[i]=mes.materials[i];	
		}
	}
	
	// Update is called once per frame
	void Update () {

		t+=Time.deltaTime;
		if(t<=time)
		{
			c-=tt;
			if(c<a_end)
				c=a_end;
			for(int i= 0 ;i<mat.Length;i++)
			{
				if(mat[i].shader.name.Contains("Particles"))
				{
					Color oldColor = mat[i].GetColor("_TintColor");
					mat[i].SetColor("_TintColor",new Color(oldColor.r,oldColor.g,oldColor.b,c));
				}
				else
				{
					mat[i].color  = new Color(mat[i].color.r,mat[i].color.g,mat[i].color.b,c);

				}
			}
		}
		// Second half of the cycle raises c back toward a_start with the same step.
		if(t>time && t<=2*time)
		{
			c+=tt;
			if(c>a_start)
				c=a_start;
			for(int i= 0 ;i<mat.Length;i++)
			{
				if(mat[i].shader.name.Contains("Particles"))
				{
					Color oldColor = mat[i].GetColor("_TintColor");
					mat[i].SetColor("_TintColor",new Color(oldColor.r,oldColor.g,oldColor.b,c));
				}
				else
				{
					mat[i].color  = new Color(mat[i].color.r,mat[i].color.g,mat[i].color.b,c);

				}
			}
		}

		// After two periods the timer and alpha restart from a_start.
		if(t>2*time)
		{
			t=0;
			c=a_start;
		}

	}

	


}
