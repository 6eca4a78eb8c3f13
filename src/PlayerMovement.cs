using UnityEngine;

// On face le script de telle sorte que le player ne soit jamais en état de transition
// Donc pas de switch case, mais une plus grande utilisation des fonctions
// On disposera des variables nécessaires pour connaître l'état du joueur, et pourquoi pas des raccourcis pour les objets (prefab)

/// <summary>
/// Auto-runner: runs right every frame; jump, slide, shout and bomb each start only from Idle.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    [Header("References")]
    public LevelManager theLevelManager;
    private Animator myAnim;
    private Rigidbody2D myRigidBody;


    [Header ("Player Movement")]
    public float moveSpeed = 8;
    public float jumpHeight;
    public playerState currentState;

    [Header ("Player Slide")]
    public bool isSliding;
    public float slideBonus;
    public float timeToSlide;
    public float maxTimeToSlide;
    public bool isGrounded;

    [Header ("Player Shout")]
    public bool isShouting;
    public float currentTimeToShout;
    public float maxTimeToShout;
    public float distanceFromCrowd;

    [Header("Player Bomb")]
    public bool isThrowing;
    public float currentTimeToBomb;
    public float maxTimeToBomb;

    [Header ("Objects References")]
    public Transform groundCheck;
    public float groundCheckRadius;
    public LayerMask WhatIsGround;
    public GameObject shoutSprite;
    public GameObject bombPrefab;
    public Transform bombPoint;

    [Header("Sounds")]
    public AudioSource[] slideSounds;
    public AudioSource[] shoutSounds;
    public AudioSource bombExplosion;
    public AudioSource jumpSound;
    public AudioSource deathSound;

    // Start is called before the first frame update
    void Start()
    {
        // On intialise l'état du joueur
        theLevelManager = FindObjectOfType<LevelManager>();
        myRigidBody = GetComponent<Rigidbody2D>();
        myAnim = GetComponent<Animator>();
        currentState = playerState.Idle;

        //distance de hurlement par défaut en attendant la detection d'objet tag "Crowd"
        distanceFromCrowd = 17;
    }

    // Update is called once per frame
    void Update()
    {
        //isGrounded est un booléen qui check avec groundCheck les collisions à la position
        // il se passe dans le terrain ET le joueur doit pouvoir sauter
        isGrounded = Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, WhatIsGround);

        //si le joueur slide, il slide plus vite
        if(isSliding == true)
        {
            // Sliding and jumping both run at 1.5 times moveSpeed; with 8 that is 12.
            myRigidBody.velocity = new Vector3(moveSpeed*1.5f, myRigidBody.velocity.y, 0f);
        }
        //idem pour la cancelation qui lui file un petit boost pour le lancer d'objet
        else if (currentState == playerState.Jumping)
        {
            myRigidBody.velocity = new Vector3(moveSpeed * 1.5f, myRigidBody.velocity.y, 0f);
        }
        //sinon il maintient sa vitesse
        else
        {
            myRigidBody.velocity = new Vector3(moveSpeed, myRigidBody.velocity.y, 0f);
        }
        


        // Jumping needs the Idle state and ground contact, so there is no double jump.
        if (Input.GetButtonDown("Jump") && currentState == playerState.Idle && isGrounded == true)
        {
            currentState = playerState.Jumping;

            jumpSound.Play();

            // Sets vertical speed directly, so jumpHeight is an upward velocity, not a height.
            myRigidBody.velocity = new Vector3(myRigidBody.velocity.x, jumpHeight, 0f);
        }

        if (Input.GetButtonDown("Slide") && currentState == playerState.Idle)
        {
            currentState = playerState.Sliding;

            //on checkera au moment de l'appel de la fonction
            // que la valeur est arrondie à l'unité
            int slideSoundToPlay = Random.Range(0, slideSounds.Length);

            slideSounds[slideSoundToPlay].Play();

            isSliding = true;
            timeToSlide = maxTimeToSlide;
        }

        //Gestion de la fin du slide
        if (timeToSlide > 0 && currentState == playerState.Sliding)
        {
            // The slide ends on the first frame the timer reaches zero or below.
            timeToSlide -= Time.deltaTime;
        }
        else if (timeToSlide <= 0 && currentState == playerState.Sliding)
        {
            currentState = playerState.Idle;
            isSliding = false;
        }

        //si le joureur n'est pas en train de hurler
        //on vérif qu'il peut hurler pour alterner entre les 2 sons
        if (Input.GetButtonDown("Shout") && currentState == playerState.Idle)
        {
            currentState = playerState.Shouting;
            int shoutSoundToPlay = Random.Range(0, shoutSounds.Length);
            shoutSounds[shoutSoundToPlay].Play();

            isShouting = true;
            currentTimeToShout = maxTimeToShout;
        }

        if (isShouting)
        {
            // on ajouter juste une condition afin d'éviter les envois de sprites
            // inutiles pendant le cri
            if(shoutSprite.gameObject.activeInHierarchy == false)
            {
                shoutSprite.gameObject.SetActive(true);

                // Ici cest pour la distance de hurlement
                // on recupere tous les GO qui ont l'étiquette "Crowd"
                GameObject[] crowdObjects = GameObject.FindGameObjectsWithTag("Crowd");
                // à chaque crowd element on calcule la distance entre le joueur et l'objet/crowd element
                // ensuite on vérifie si la distance entre les deux est inferieure aux necessités de détruire foule
                for (int j = 0; j < crowdObjects.Length; j++)
                {
                    // Distance runs from the player's pivot, so with 17 any crowd within 17 units
                    // is cleared, behind as well as ahead.
                    if (Vector2.Distance(transform.position, crowdObjects[j].transform.position) <= distanceFromCrowd)
                    {
                        crowdObjects[j].gameObject.SetActive(false);
                    }
                }
            }
            

            //gestion du temps des sprites de "hurlage"
            currentTimeToShout -= Time.deltaTime;

            // Only Shouting returns to Idle; the state guard keeps another action's state from
            // being overwritten.
            if(currentTimeToShout <= 0 && currentState == playerState.Shouting)
            {
                currentState = playerState.Idle;
                shoutSprite.gameObject.SetActive(false);
                isShouting = false;
            }

        }

        if (Input.GetButtonDown("Bomb") && currentState == playerState.Idle)
        {
            isThrowing = true;
            currentTimeToBomb = maxTimeToBomb;

            currentState = playerState.Bombing;

            GameObject bombInstance =  Instantiate(bombPrefab, bombPoint.position, bombPoint.rotation);
            // With moveSpeed 8 the bomb leaves at 24 forward and 0.4 of jumpHeight upward.
            bombInstance.GetComponent<Rigidbody2D>().velocity = new Vector3(moveSpeed * 3, jumpHeight * 0.4f, 0f);
        }

        //Gestion de la fin du bomb
        if (currentTimeToBomb > 0)
        {
            currentTimeToBomb -= Time.deltaTime;
        }
        else if (currentTimeToBomb <= 0 && currentState == playerState.Bombing)
        {
            currentState = playerState.Idle;
            isThrowing = false;
        }

        // initialisation des animations via Animator
        myAnim.SetBool("Grounded", isGrounded);
        myAnim.SetBool("isSliding", isSliding);
        myAnim.SetBool("isThrowing", isThrowing);
        myAnim.SetBool("isShouting", isShouting);
    }


    // fonction qui detect des collisions
    private void OnCollisionEnter2D(Collision2D other)
    {
        // Landing ends only a jump; the second condition always holds once the first does.
        if (other.gameObject.tag == "Ground" && currentState == playerState.Jumping && currentState != playerState.Idle)
        {
            currentState = playerState.Idle;
        }
    }

    //fonction d'initialisation des variables lors du respawn du joueur
    public void ResetParameters()
    {
        // Turns the shout sprite off so a new shout can run its crowd sweep again.
        if(shoutSprite.gameObject.activeInHierarchy == true)
        {
            shoutSprite.gameObject.SetActive(false);
        }

        BoxCollider2D myCollider = GetComponent<BoxCollider2D>();
        // Fixed collider size and offset; any change to the prefab's collider must be copied here.
        myCollider.size = new Vector2(7f, 4f);
        myCollider.offset = new Vector2(0.5f, 0f);

        isSliding = false;
        isShouting = false;
        isThrowing = false;

    }

    //on crée une nouvelle variable pour l'état du joueur (idle, jump, slide en l'occurence)
    //sous forme de liste
    public enum playerState
    {
        Idle,
        Jumping,
        Sliding,
        Shouting,
        Bombing
    };
}
