/*
 * Base for game objects: Awake caches the sibling animator, rigidbody, colliders, renderer and
 * sprite once for subclasses. Any component the object lacks stays null, so a subclass must use
 * only those its object has.
 */
using UnityEngine;
using Rooster;

public class DAOBase : MonoBase {
	protected tk2dSpriteAnimator DAOanim;
	protected Rigidbody2D DAOrigid;
	protected BoxCollider2D DAOboxCollider;
	protected CircleCollider2D DAOcircleCollider;
	protected MeshRenderer DAOmeshRenderer;
	protected tk2dSprite DAOtkSprite;

	public override void Awake ()
	{
		base.Awake ();
		DAOanim = GetComponent<tk2dSpriteAnimator> ();
		DAOrigid = GetComponent<Rigidbody2D> ();
		DAOboxCollider = GetComponent<BoxCollider2D> ();
		DAOcircleCollider = GetComponent<CircleCollider2D> ();
		DAOmeshRenderer = GetComponent<MeshRenderer> ();
		DAOtkSprite = GetComponent<tk2dSprite> ();
	}

	/// <summary>
	/// Stops, then starts, the named coroutine, so it runs again from its start.
	/// </summary>
	public void CoroutineStartStop (string func)
	{
		StopCoroutine (func);
		StartCoroutine (func);
	}

	public void DAOPlayAnimation (string animation)
	{
		DAOanim.Play (animation);
	}
}
