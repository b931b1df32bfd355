// The native types that Module is handed pointers to. Their layout lives in the native image,
// so here they stay empty value types.
internal struct AFM { }
internal struct AFX_MODULE_STATE { }
internal struct BaseOGLVRMLModelRenderer { }
internal struct CAboutDlg { }
internal struct CArchive { }
internal struct CClientDC { }
internal struct CCommandLineInfo { }
internal struct CControlBar { }
internal struct CDC { }
internal struct CDataExchange { }
internal struct CDialog { }
internal struct CDocTemplate { }
internal struct CDocument { }
internal struct CExample6App { }
internal struct CExample6Doc { }
internal struct CFrameWnd { }
internal struct CMainFrame { }
internal struct CObject { }
internal struct COpenGLWnd { }
internal struct CPoint { }
internal struct CRuntimeClass { }
internal struct CSingleDocTemplate { }
internal struct CStatusBar { }
internal struct CToolBar { }
internal struct CView { }
internal struct CWinApp { }
internal struct CWinThread { }
internal struct CWnd { }
internal struct CodingParameters { }
internal struct FAPlayer { }
internal struct FBAPs { }
internal struct FbaAction { }
internal struct FbaFileAction { }
/// <summary>
/// Win32 handle types: their pointers are opaque handles, not addresses that can be dereferenced.
/// </summary>
internal struct HBRUSH__ { }
internal struct HDC__ { }
internal struct HGLRC__ { }
internal struct HICON__ { }
internal struct HINSTANCE__ { }
internal struct HWND__ { }
internal struct Point3d { }
internal struct SimpleFacialExpression { }
internal struct SimpleFbaAction { }
internal struct SimplePointingLAction { }
internal struct SimplePointingRAction { }
internal struct SimpleVORAction { }
internal struct SimpleWaveAction { }
internal struct VRMLFitToScreenTraverser { }
internal struct VRMLModel { }
internal struct VRMLNode { }
internal struct VRMLTraverser { }
internal struct Visagesapi5tts { }
internal struct _AUX_RGBImageRec { }
internal struct _JPEG_CORE_PROPERTIES { }
/// <summary>
/// GetVersionExW needs its size field set, so the buffer behind this pointer is sized natively.
/// </summary>
internal struct _OSVERSIONINFOW { }
internal struct __POSITION { }
internal struct _iobuf { }
internal struct _s__ThrowInfo { }
internal struct _timeb { }
internal struct tagCREATESTRUCTW { }
internal struct tagPIXELFORMATDESCRIPTOR { }
internal struct tagRECT { }

namespace ATL
{
    /// <summary>
    /// The type AfxGetStringManager returns.
    /// </summary>
    internal struct IAtlStringMgr { }
    /// <summary>
    /// The string type whose buffer Fork and Reallocate work on.
    /// </summary>
    internal struct CSimpleStringT { }
    internal struct CStringData { }
}

namespace std
{
    /// <summary>
    /// Passed to getModelTransform only as a pointer, since its layout is native.
    /// </summary>
    internal struct vector { }
}
