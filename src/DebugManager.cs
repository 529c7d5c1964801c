/*
 * Registers in-game console commands at startup for dumping and editing the global RenderSettings
 * values and for printing graphics and device information, and lets a three-finger tap toggle the
 * debug UI. Each rsN command writes one RenderSettings property directly, so changes affect
 * rendering immediately and are not saved anywhere by this code.
 */
using IngameDebugConsole;
using UnityEngine;

public class DebugManager : ShowHideObject
{
    public void Start()
    {
        // The rs command builds one multi-line report, a label and value per line, and logs it as
        // a single entry so it stays together in the console.
        DebugLogConsole.AddCommand("rs", "打印灯光信息", delegate
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder(1024);
            builder.Append("defaultReflectionResolution: ").Append(RenderSettings.defaultReflectionResolution).Append("\n");
            builder.Append("defaultReflectionMode: ").Append(RenderSettings.defaultReflectionMode.ToString()).Append("\n");
            // Casting sun, skybox and customReflection to bool uses Unity's object truth test, so
            // these lines report whether each is assigned rather than printing the object.
            builder.Append("sun: ").Append((bool)RenderSettings.sun).Append("\n");
            builder.Append("skybox: ").Append((bool)RenderSettings.skybox).Append("\n");
            // The name is read only when a skybox material exists; otherwise an empty value is
            // printed.
            builder.Append("skyboxName: ").Append(RenderSettings.skybox ? RenderSettings.skybox.name : "").Append("\n");
            builder.Append("flareFadeSpeed: ").Append(RenderSettings.flareFadeSpeed).Append("\n");
            builder.Append("flareStrength: ").Append(RenderSettings.flareStrength).Append("\n");
            builder.Append("haloStrength: ").Append(RenderSettings.haloStrength).Append("\n");
            builder.Append("reflectionBounces: ").Append(RenderSettings.reflectionBounces).Append("\n");
            builder.Append("reflectionIntensity: ").Append(RenderSettings.reflectionIntensity).Append("\n");
            builder.Append("ambientProbe: ").Append(RenderSettings.ambientProbe).Append("\n");
            builder.Append("customReflection: ").Append((bool)RenderSettings.customReflection).Append("\n");
            builder.Append("ambientIntensity: ").Append(RenderSettings.ambientIntensity).Append("\n");
            builder.Append("ambientGroundColor: ").Append(RenderSettings.ambientGroundColor).Append("\n");
            builder.Append("ambientEquatorColor: ").Append(RenderSettings.ambientEquatorColor).Append("\n");
            builder.Append("ambientSkyColor: ").Append(RenderSettings.ambientSkyColor).Append("\n");
            builder.Append("ambientMode: ").Append(RenderSettings.ambientMode.ToString()).Append("\n");
            builder.Append("fogEndDistance: ").Append(RenderSettings.fogEndDistance).Append("\n");
            builder.Append("fogStartDistance: ").Append(RenderSettings.fogStartDistance).Append("\n");
            builder.Append("fogDensity: ").Append(RenderSettings.fogDensity).Append("\n");
            builder.Append("fogColor: ").Append(RenderSettings.fogColor).Append("\n");
            builder.Append("fogMode: ").Append(RenderSettings.fogMode.ToString()).Append("\n");
            builder.Append("fog: ").Append(RenderSettings.fog).Append("\n");
            builder.Append("ambientLight: ").Append(RenderSettings.ambientLight).Append("\n");

            Debug.Log(builder.Append("\n").ToString());
        });
        // Each setter command parses one typed argument from the console input; rs1 through rs19
        // follow the same order as the fields in the rs report, minus the entries that are only
        // read here: sun, skybox, skyboxName, ambientProbe and customReflection.
        DebugLogConsole.AddCommand<int>("rs1", "设置RenderSettings里的defaultReflectionResolution", delegate(int e) { RenderSettings.defaultReflectionResolution = e;});
        // Enum-valued settings take a raw integer that is cast straight to the enum type, with no
        // range checking on the number given.
        DebugLogConsole.AddCommand<int>("rs2", "设置RenderSettings里的defaultReflectionMode", delegate(int e) { RenderSettings.defaultReflectionMode = (UnityEngine.Rendering.DefaultReflectionMode)e;});
        DebugLogConsole.AddCommand<float>("rs3", "设置RenderSettings里的flareFadeSpeed", delegate(float e) { RenderSettings.flareFadeSpeed = e;});
        DebugLogConsole.AddCommand<float>("rs4", "设置RenderSettings里的flareStrength", delegate(float e) { RenderSettings.flareStrength = e;});
        DebugLogConsole.AddCommand<float>("rs5", "设置RenderSettings里的haloStrength", delegate(float e) { RenderSettings.haloStrength = e;});
        DebugLogConsole.AddCommand<int>("rs6", "设置RenderSettings里的reflectionBounces", delegate(int e) { RenderSettings.reflectionBounces = e;});
        DebugLogConsole.AddCommand<float>("rs7", "设置RenderSettings里的reflectionIntensity", delegate(float e) { RenderSettings.reflectionIntensity = e;});
        DebugLogConsole.AddCommand<float>("rs8", "设置RenderSettings里的ambientIntensity", delegate(float e) { RenderSettings.ambientIntensity = e;});
        // Colour settings take a Vector4, which converts implicitly to Color with x, y, z, w
        // mapped to r, g, b, a; for example (1,0,0,1) gives opaque red.
        DebugLogConsole.AddCommand<Vector4>("rs9", "设置RenderSettings里的ambientGroundColor", delegate(Vector4 e) { RenderSettings.ambientGroundColor = e;});
        DebugLogConsole.AddCommand<Vector4>("rs10", "设置RenderSettings里的ambientEquatorColor", delegate(Vector4 e) { RenderSettings.ambientEquatorColor = e;});
        DebugLogConsole.AddCommand<Vector4>("rs11", "设置RenderSettings里的ambientSkyColor", delegate(Vector4 e) { RenderSettings.ambientSkyColor = e;});
        DebugLogConsole.AddCommand<int>("rs12", "设置RenderSettings里的ambientMode", delegate(int e) { RenderSettings.ambientMode = (UnityEngine.Rendering.AmbientMode)e;});
        DebugLogConsole.AddCommand<float>("rs13", "设置RenderSettings里的fogEndDistance", delegate(float e) { RenderSettings.fogEndDistance = e;});
        DebugLogConsole.AddCommand<float>("rs14", "设置RenderSettings里的fogStartDistance", delegate(float e) { RenderSettings.fogStartDistance = e;});
        DebugLogConsole.AddCommand<float>("rs15", "设置RenderSettings里的fogDensity", delegate(float e) { RenderSettings.fogDensity = e;});
        DebugLogConsole.AddCommand<Vector4>("rs16", "设置RenderSettings里的fogColor", delegate(Vector4 e) { RenderSettings.fogColor = e;});
        DebugLogConsole.AddCommand<int>("rs17", "设置RenderSettings里的fogMode", delegate(int e) { RenderSettings.fogMode = (UnityEngine.FogMode)e;});
        DebugLogConsole.AddCommand<bool>("rs18", "设置RenderSettings里的fog", delegate(bool e) { RenderSettings.fog = e;});
        DebugLogConsole.AddCommand<Vector4>("rs19", "设置RenderSettings里的ambientLight", delegate(Vector4 e) { RenderSettings.ambientLight = e;});

        // The graphics device name is logged in lower case.
        DebugLogConsole.AddCommand("显卡", "打印显卡名字", delegate
        {
            Debug.Log(SystemInfo.graphicsDeviceName.ToLower());
        });
        DebugLogConsole.AddCommand("sysinfo2", "获取设备信息2", delegate
        {
            Debug.Log(Interaction.Instance.GetDeviceModel());
        });
    }

    public void Update()
    {
        // The toggle fires only on the frame in which exactly three fingers are down and the touch
        // at index 0 has just begun, so holding three fingers does not flip it every frame.
        if (Input.touchCount == 3)
        {
            Touch touch = Input.GetTouch(0);
            if(touch.phase == TouchPhase.Began)
            {
                Canvas thisCanvas = GetComponent<Canvas>();
                // The new state is the opposite of this object's canvas and is applied both to it
                // and to the canvas on the object named IngameDebugConsole, so the two always end
                // up shown or hidden together.
                bool visualization = !GetComponent<Canvas>().enabled;
                GameObject.Find("IngameDebugConsole").GetComponent<Canvas>().enabled = visualization;
                thisCanvas.enabled = visualization;
            }
        }
    }
}
