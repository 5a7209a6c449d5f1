/*
 * A panel whose four lifecycle overrides each only call the BasePanel version and add nothing
 * else.
 */
using SimpleUIFrame;
using UnityEngine;

public class GameWinUIPanel : BasePanel
{
    public override void OnEnter()
    {
        base.OnEnter();
    }

    public override void OnResume()
    {
        base.OnResume();
    }

    public override void OnPause()
    {
        base.OnPause();
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}
