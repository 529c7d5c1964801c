public partial class NetProbably
{ 

    /// <summary>
    /// 检查解析是否返回区别代码
    /// </summary>
    public void BackCodeParse(string code, string msg)
    {
        if(msg== "accessToken已过期")
        {
            CanvasShow.Instance.panelTiShi.TiShi("您的账号已在别处登陆！");

            CanvasSpaceOverlay.Instance.ToDengLu();
        }
        else if(code=="201")
        {
            CanvasShow.Instance.panelTiShi.TiShi(msg);

            CanvasSpaceOverlay.Instance.ToDengLu();
        }
        else
        {
            CanvasShow.Instance.panelTiShi.TiShi(msg);
        }
    }

	public void NetErrorParse(string error)
    {
        switch (error)
        {
            case "Couldn't resolve host name":
                CanvasShow.Instance.panelTiShi.TiShi("网络连接失败，请检查网络设置");
                break;
            case "Couldn't connect to server":
            case "Could not connect to the server.":
            case "Cannot connect to destination host":
            case "503 Service Unavailable":
                CanvasShow.Instance.panelTiShi.TiShi("无法连接到服务器，请稍后再试");
                break;
            default:
                CanvasShow.Instance.panelTiShi.TiShi(error);
                break;
        }
    }
}
