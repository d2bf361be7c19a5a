/*
 * Tracks level lights through per-light stored keys and provides a global Escape key route back to
 * the start menu. On Awake, a pending replay request is consumed and every light is reset.
 * FEndLevel treats the level as finished only when each light's key reads 42.
 */
using System.Collections.Generic;
using UnityEngine;

public class LightController : MonoBehaviour
{
    public static LightController Instance;
    [SerializeField] public List<Light> mlLight = new List<Light>();
    private void Awake()
    {
        Instance = this;
        // The flag is cleared before resetting, so the reset happens once per replay request.
        if (StartMenu.tapReplay)
        {
            StartMenu.tapReplay = false;
            resrt();
        }
    }



    FenveFen.Scenes menu_scene = FenveFen.Scenes.StartMaim1;
    private void OnEnable()
    {
        // Paired with the removal in OnDisable so a disabled controller stops reacting to Escape.
        KeyListener.OnKeyPressed += KeyListener_OnKeyPressed;
    }

    private void KeyListener_OnKeyPressed(KeyCode key)
    {
        if (key == KeyCode.Escape)
        {
            // Switches only when the start menu is not already loaded.
            if (FenveFen.SceneLoader.Instance.GetCurrentScene() != menu_scene)
                FenveFen.SceneLoader.Instance.SwitchToScene(menu_scene, FenveFen.SceneLoader.TransitionMethod.Default);
        }
    }

    private void OnDisable()
    {
        KeyListener.OnKeyPressed -= KeyListener_OnKeyPressed;
    }

    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
           
        }
    }

    public void fBack()
    {
        if(FEndLevel())
        {
           
        }
    }

    public bool FEndLevel()
    {
        // An empty light list returns true.
        foreach (Light light in mlLight)
        {
            if(StartMenu.f_GetKey(light.name) != 42)
            {
                return false;
            }
        }
        return true;
    }
    public void resrt()
    {
        foreach (Light light in mlLight)
        {
            
            // Stores 666 for each light, and re-enables its sprite and the collider on the
            // sprite's parent.
            StartMenu.f_SetKey(light.name, 666);

            light.light.enabled = true;
             light.light.transform.parent.GetComponent<BoxCollider>().enabled = true;
            
        }
    }

    /// <summary>
    /// Hides the sprite of each light flagged as having its level ended.
    /// </summary>
    public void fstart()
    {
        foreach (Light light in mlLight)
        {
            if(light.isEndedLevel)
            {
                light.light.enabled = false;
            }
        }
    }
}
[System.Serializable]
public class Light
{
    public string name;
    public SpriteRenderer light;
    public bool isEndedLevel;
}
