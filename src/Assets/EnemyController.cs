using UnityEngine;

public class EnemyController : MonoBehaviour {
	//Variables Configurables
	public float speed = 2f;
	public float distance = 3f;

	//Variables para poder derminar el movimiento
	private bool isMovingRight = true;
	/// <summary>
	/// Patrol bounds are fixed once from the start position, e.g. x=4 with distance 3 gives 1 to 7.
	/// </summary>
	private float positionLeft;
	private float positionRight;

	//Unity event method
	private void Start(){
		//Se calculan las dos posiciones limites en las cuales la plataforma se va a mover
		positionLeft = gameObject.transform.position.x - distance;
		positionRight = gameObject.transform.position.x + distance;
		Renderer=GetComponent<SpriteRenderer>();
	}

	private void Update (){
		//Movimiento
		if (isMovingRight){
			gameObject.transform.Translate(Vector2.right * speed * Time.deltaTime);
		}else{
			gameObject.transform.Translate(Vector2.left * speed * Time.deltaTime);
		}

		//Logica para mover la plataforma al otro lado
		if(transform.position.x >= positionRight){
			isMovingRight = false;
			// Facing right uses the sprite unflipped; facing left flips it.
			Renderer.flipX = false;
		}

		if(transform.position.x <= positionLeft){
			isMovingRight = true;
			Renderer.flipX = true;
		}

	}
	private SpriteRenderer Renderer;
}
