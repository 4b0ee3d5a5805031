/*
 * Singleton that builds the on-screen control layout chosen in SettingsDataContainer and turns its
 * buttons into a Controls value every frame. Awake publishes the instance. Start instantiates the
 * layout and copies its buttons into the public button fields, then creates the matching
 * BaseInput. Update refreshes that input and stores the result in control. The input classes read
 * their buttons through InputMaster.instance, so the button fields must be filled before the first
 * Update. Input types other than TILT and BUTTONS leave input null.
 */
using UnityEngine;
using Assets.Source.InputControl.InputTypes;
using Assets.Source.InputControl.Base;
using Assets.Source.InputControl.Components;
using Assets.Source.InputSystem.Components;
using Assets.Source.DataControl.SettingsData;

public class InputMaster : MonoBehaviour
{

    public static InputMaster instance;

    [Header("Controls UI Parent")]
    public Transform controlsPanel;

    [Header("Input Buttons")]
    public UIButton steerLeftButton;
    public UIButton steerRightButton;
    public UIButton gasButton;
    public UIButton brakeButton;
    public UIButton hornButton;

    public BaseInput input;
    public Controls control;

    AccelerometerControls accelerometerControls;
    ButtonsControls buttonsControls;

    public void Awake()
    {
        initializeInputMaster();
    }

    public void Start()
    {
        initializeButtons();
        createInput();
    }

    public void Update()
    {
        updateInput();
    }
    void initializeInputMaster()
    {
        // Set in Awake so scripts can reach the buttons through instance; a second InputMaster
        // would overwrite it.
        instance = this;
    }
    void initializeButtons()
    {
        // A missing panel is only logged. The layout is still instantiated, and SetParent with
        // null then leaves it at the scene root.
        if (controlsPanel == null)
        {
            Debug.LogError("Controls panel is null");
        }

        GameObject objControlType;

        Vector3 vectPos = Vector3.zero;
        Quaternion quaternionRot = Quaternion.identity;

        switch (SettingsDataContainer.instance.inputType)
        {
            case SettingsDataContainer.INPUT_TYPE.TILT:

                objControlType = SettingsDataContainer.instance.accelerometerControls.gameObject;
                objControlType = Instantiate(objControlType, vectPos, quaternionRot);
                // worldPositionStays false keeps the prefab's local layout relative to the panel
                // instead of its world placement.
                objControlType.transform.SetParent(controlsPanel, false);

                // The lookup finds any BaseControlsContainer and casts it; the as-cast yields null
                // if that component is not an AccelerometerControls.
                accelerometerControls = objControlType.GetComponent(typeof(BaseControlsContainer)) as AccelerometerControls;

                // Tilt mode takes only gas, brake and horn from the layout. InputAccelerometer
                // steers by tilt and never reads the steer buttons, so those are set to null
                // below.
                gasButton = accelerometerControls.gasButton;
                brakeButton = accelerometerControls.brakeButton;
                hornButton = accelerometerControls.hornButton;

                //null
                steerLeftButton = null;
                steerRightButton = null;

                break;
            case SettingsDataContainer.INPUT_TYPE.BUTTONS:

                objControlType = SettingsDataContainer.instance.buttonsControls.gameObject;
                objControlType = Instantiate(objControlType, vectPos, quaternionRot);
                objControlType.transform.SetParent(controlsPanel, false);

                buttonsControls = objControlType.GetComponent(typeof(BaseControlsContainer)) as ButtonsControls;

                steerLeftButton = buttonsControls.steerLeftButton;
                steerRightButton = buttonsControls.steerRightButton;
                gasButton = buttonsControls.gasButton;
                brakeButton = buttonsControls.brakeButton;
                hornButton = buttonsControls.hornButton;

                break;
        }
    }

    void createInput()
    {
        // Must match the layout built in initializeButtons, because InputAllButtons reads the
        // steer buttons, which are null in TILT mode.
        switch (SettingsDataContainer.instance.inputType)
        {
            case SettingsDataContainer.INPUT_TYPE.TILT:

                input = new InputAccelerometer();
                break;

            case SettingsDataContainer.INPUT_TYPE.BUTTONS:

                input = new InputAllButtons();
                break;
        }
    }

    void updateInput()
    {
        // getInput returns what the latest updateInput computed, so swapping these two calls would
        // delay control by one frame.
        input.updateInput();
        control = input.getInput();
    }
}
