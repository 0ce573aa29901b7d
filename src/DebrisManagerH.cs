/*
 * Collects the vertical debris managers that register with it and registers itself with the
 * player; SpeedV passes a vertical speed on to every registered manager.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebrisManagerH : MonoBehaviour {


	public List<DebrisManagerV> fields;

    public Player player;
	
	// Use this for initialization
	void Start () {

        player.RegisterField(this);

	}
	
	// Update is called once per frame
	void Update () {

	}

    public void RegisterField(DebrisManagerV newField)
    {
        fields.Add(newField);
    }


    public void SpeedH(float speedH)
    {
        

    }

    


    public void SpeedV(float speedV)
    {
        foreach (DebrisManagerV field in fields)
        {
            field.SpeedV(speedV);
        }


    }

    

}
