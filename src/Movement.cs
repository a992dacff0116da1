/*
 * Moves the object at constant speed opposite its up vector, turning it by the shared Controller
 * slider. It reports to the GameManager: a PickUp trigger adds 5 to Score, and any collision
 * freezes time and ends the run.
 */
using UnityEngine;
using UnityEngine.UI;

public class Movement : MonoBehaviour {

    public Slider Controller;

    public float speed, rotSpeed;
    private Rigidbody2D Player;
    public GameManager gameManager;
    void Start () {
        Controller = GameObject.FindGameObjectWithTag("Controller").GetComponent<Slider>();
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        Player = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
             
    // A slider value of 1 turns clockwise at rotSpeed degrees per second, -1 turns
    // counterclockwise and 0 not at all.
    transform.Rotate(0, 0, Controller.value * -rotSpeed * Time.deltaTime);

        Player.velocity = transform.up * -speed;

    }


    private void OnTriggerEnter2D(Collider2D Col)
    {
        if(Col.gameObject.tag == "PickUp")
        {
            gameManager.Score += 5;
        }
    }
    private void OnCollisionEnter2D(Collision2D Col)
    {
        Time.timeScale = 0;
        gameManager.PlayerDead();
    }
        
}
