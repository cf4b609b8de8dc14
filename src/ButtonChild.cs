/*
 * Tints a child graphic according to whether its parent Button is interactable, running in edit
 * mode too. AutoLoad records the normal colour from the graphic and the disabled colour from the
 * button's ColorBlock.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
[RequireComponent(typeof(Graphic))]
public class ButtonChild : MonoBehaviour
{
    public Button  button;
    public Graphic graphic;
    public Color normal, disabled;

    void Awake()
    {
        if(button == null)
            button = GetComponentInParent<Button>();

        if(graphic == null)
            graphic = GetComponent<Graphic>();
         
        // The component disables itself when either reference is missing, so Update never runs
        // with a null button or graphic.
        enabled = button != null && graphic != null;
        
    }
    
    private void Start()
    {
        // AutoLoad runs in Start, so the current graphic colour and the button's disabled colour
        // replace the serialized normal and disabled values.
        AutoLoad();
    }
    
    void Update()
    {
        // The colour is checked every frame, so changes to interactable show up without any event.
        graphic.color = button.interactable ? normal : disabled;
    }

    [ContextMenu("Autoload")]
    public void AutoLoad()
    {
        if(button == null)
            button = GetComponentInParent<Button>();

        if(graphic == null)
            graphic = GetComponent<Graphic>();
        
        if (graphic != null)
        {
            normal = graphic.color;
            disabled = button.colors.disabledColor;
        }

      
    }
}
