using UnityEngine.InputSystem;

/// <summary>
/// The project's input actions (map PlayerAction1), as Unity's Input System generates them from the
/// actions asset, written plainly: each action with the keys and stick it is bound to.
/// </summary>
public class MyPlayerAction
{
    public PlayerAction1Actions PlayerAction1 = new PlayerAction1Actions();

    public void Enable()
    {
        PlayerAction1.Enable();
    }

    public class PlayerAction1Actions
    {
        public InputAction Move = new InputAction("Move", "<Keyboard>/wasd", "<Gamepad>/leftStick");
        public InputAction Bag = new InputAction("Bag", "<Keyboard>/b");
        public InputAction Charater = new InputAction("Charater", "<Keyboard>/c");
        public InputAction Talk = new InputAction("Talk", "<Keyboard>/f");
        public InputAction TalkNext = new InputAction("TalkNext", "<Keyboard>/space");
        public InputAction Fire1 = new InputAction("Fire1", "<Keyboard>/j");
        public InputAction Fire2 = new InputAction("Fire2", "<Keyboard>/k");

        public void Enable()
        {
            Move.Enable();
            Bag.Enable();
            Charater.Enable();
            Talk.Enable();
            TalkNext.Enable();
            Fire1.Enable();
            Fire2.Enable();
        }
    }
}
