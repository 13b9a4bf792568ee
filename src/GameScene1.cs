/*
 * Mission that runs only the base setup on Init and adds nothing.
 */
using UnityEngine;

public class GameScene1 : MissionBase {

	public override void Init(MissionName Name)
    {
        base.Init( Name);

  
    }
}
