using UnityEngine;

public class HumanDeath : MonoBehaviour
{
    private bool check;
    public AudioSource audio;
    // Start is called before the first frame update
    void Start()
    {   
        check= false;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.F)){
            Debug.Log("cdlcnm;");
            DebugKill();
        }
    }

    private void DebugKill(){
        // Debug kill: zeroes health, then launches the body with an impulse of 10000 forward-up.
        GetComponent<Invector.v_AIMotor>().currentHealth=0;
        GetComponent<Rigidbody>().AddForce((Vector3.forward*2+Vector3.up)*10000, ForceMode.Impulse);
    }
    void OnCollisionEnter(Collision other)
    {
        // check is set on the first ball, motorcycle, vehicle, bullet or traffic hit, after which
        // every later hit is ignored.
        if(other.transform.tag=="Ball" && !check){
            check=true;
            GetComponent<Rigidbody>().AddForce((Vector3.forward+Vector3.up)*50, ForceMode.Impulse);
            GetComponent<Invector.v_AIMotor>().currentHealth=0;
        }
        else if(other.transform.tag=="Motorcycle" && !check){
            // Explosion of force 100 centred on the hitter with radius 10, pushing the body away
            // from it.
            GetComponent<Rigidbody>().AddExplosionForce(100, other.transform.position,10);
            GetComponent<Invector.v_AIMotor>().currentHealth=0;
            audio.Play();
            check=true;
        }
        else if(other.transform.tag== "Vehicle" && !check || other.transform.tag=="PoliceCar" && !check || other.transform.tag =="myBullet"&&!check){//voiture qui va dans le npc
            GetComponent<Rigidbody>().AddExplosionForce(100, other.transform.position,10);
            audio.Play();
            Debug.Log(name);
            GetComponent<Invector.v_AIMotor>().currentHealth=0;
            check=true;
        }
    }
    /// <summary>
    /// Traffic cars arrive as triggers, so they are handled here instead of in OnCollisionEnter.
    /// </summary>
    void OnTriggerEnter(Collider other){
        if(other.transform.tag=="CarTraffic" && !check){//voiture qui va dans le npc
            GetComponent<Rigidbody>().AddExplosionForce(100, other.transform.position,10);
            GetComponent<Invector.v_AIMotor>().currentHealth=0;
            check=true;
        }
    }
}
