using UnityEngine;

public class PlayerController : MonoBehaviour
{

    //Variables Configurables
    public float speed = 5.0f;
    public float horizontalinput;

    //Variables
    public PlayerMovement PlayerMovement;
    public GameManager manager;
    public GameObject levelEndPanel;

    public bool isalive = true;

    public Animator animator;

    public AudioSource AudioSource;
    public AudioClip coinSound;
    public AudioClip hurtSound;
    public AudioClip jumpSound;
   

    private void Start()
    {
        
    }

    
    void Update()
    {
        //Se lee el input horizontal
        horizontalinput = Input.GetAxis("Horizontal");

        //Si no hay un panel de End activo, el jugador esta vivo y detecta un boton para saltar y esta en el suelo se ejecuta el salto
        if (levelEndPanel.activeSelf==false && Input.GetButtonDown("Jump") && isalive && PlayerMovement.m_Grounded)
        {
            //Se activa la animación de salto en el animator
            animator.SetBool("jump", true);
            //Se ejecuta el metodo jump con la fisica necesaria
            PlayerMovement.Jump();
            //Se reproduce el sonido del salto
            AudioSource.PlayOneShot(jumpSound, 1.0f);
        }
        
        //Se le envian al animator las variables necesarias
        //Revision si el personaje está en el suelo
        animator.SetBool("Grounded", PlayerMovement.m_Grounded);
        //Revisión si el personaje esta vivo
        animator.SetBool("IsAlive", isalive);

        //Si hay input el personaje está en walk
        if (horizontalinput != 0) 
        {
            //Cambio de velocidad de la animación
            if (isalive == true &&  PlayerMovement.m_Grounded == true)
            {
                //Cambio de velocidad de la animación dependiendo del valor absoluto del valor que reciba del input (deteccion de si el control es un joystick)
                animator.speed = System.Math.Abs(horizontalinput);
            }
            //Enviamos la variable necesaria al animator para la animación walk
            animator.SetBool("move", true);
        }
        else
        {
            //Cambio de velidad de la animación
            animator.speed= 1.0f;
            //Enviamos la variable necesaria al animator para la animación idle
            animator.SetBool("move", false);
        }
       
    }

    private void FixedUpdate()
    {
        //Si no hay un panel de End activo y el jugador esta vivo se activa el metodo Move
        if (levelEndPanel.activeSelf==false && isalive==true)
        {
            // Inside FixedUpdate, deltaTime is the fixed step. Full input with speed 5 and a 0.02
            // s step gives 0.1, which Move turns into a target velocity of 1.
            PlayerMovement.Move(horizontalinput * speed * Time.deltaTime);
        }
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        //Si no hay un panel de End activo
        if (levelEndPanel.activeSelf==false)
        {
            //Si el jugador toca la cereza, la destruye y la añade al contador
            if (collision.gameObject.tag == "Cherry")
            {
                Destroy(collision.gameObject);
                manager.coins++;
                AudioSource.PlayOneShot(coinSound, 1.0f);
            }
            //Si el jugador toca la cereza mala, la destruye y lo mata
            if (collision.gameObject.tag == "PoisonCherry")
            {
                Destroy(collision.gameObject);
                Die();
            }
            //Si el jugador toca el CheckPoint, pasa a ser su nuevo punto de spawn
            if (collision.gameObject.tag == "CheckPoint")
            {
                // A reference to the checkpoint's transform is kept, so later respawns use its
                // current position.
                manager.spawnPoint = collision.gameObject.transform;
            }
            //Si el jugador toca el EndPoint, termina el nivel
            if (collision.gameObject.tag == "EndPoint")
            {
                manager.Finish();
            }
            //Logica para desaparecer lo imagenes de control cuando el jugador recorre un poco
            if (collision.gameObject.tag == "ControlImage")
            {
                collision.gameObject.SetActive(false);
            }

        }


    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        //Si no hay un panel de End activo
        if (levelEndPanel.activeSelf==false)
        {
            //Se revisan todos los "tags" de con los cuales el jugador colisiona y ejecuta la accion necesaria
            if (collision.gameObject.tag == "Spikes")
            {
             Die();

            }
            // Touching an enemy's body kills the player; only its WeakPoint child defeats it.
            if (collision.gameObject.tag == "Enemy")
            {
               Die();
            }
            //Se valida si el punto debil de un enemigo es atacado. Se desactiva el colider para evitar colisiones infinitas y se destruye el objeto del enemigo
            if (collision.gameObject.tag == "WeakPoint")
            {
                // Destroy takes effect at the end of the frame, so the collider is disabled first
                // to stop more contacts before then.
                collision.transform.parent.GetComponent<BoxCollider2D>().enabled=false;
                Destroy(collision.transform.parent.gameObject);
            }
            //Se valida si el personaje cae al vacio y muere
            if (collision.gameObject.tag == "Deep")
            {
                Die();
            }
            //Se desactiva la animación de salto en el animator
            if (collision.gameObject.tag == "Ground")
            {
                // Landing on Ground clears the jump animation flag set when the jump started.
                animator.SetBool("jump", false);
            }
        }
        
    }
    public void Die()
    {
        // GameManager polls this flag to run the respawn timer and take away a life.
        this.isalive = false;
        animator.SetTrigger("Die");
        AudioSource.PlayOneShot(hurtSound, 1.0f);
    }
}
