/*
 * Static helpers operate on raw pointers to MFC, ATL and OpenGL objects, reading and writing
 * fields at fixed byte offsets. They fall into five groups: window and document glue, animation
 * actions, string buffer growth, OpenGL window setup, and vector cleanup. Several helpers share
 * fields. The window handle at offset 28 serves enabling, disabling and timers. The document's
 * action and player pointers serve track start and stop. The OpenGL window's viewport and
 * render-mode fields are written by SetupViewport and SetRenderMode. Results that can be any
 * nonzero value are narrowed to 1 or 0 before being returned.
 */
using System;

internal unsafe partial class Module
{
    public static uint GetSchema()
    {
        return 3;
    }

    public static void ThrowHResult(int hr)
    {
        // This one code is routed to the memory exception, and every other code goes to the OLE
        // exception; ThrowOutOfMemory passes this same value, so it takes the memory route.
        if (hr == unchecked((int)0x8007000E))
        {
            AfxThrowMemoryException();
        }
        AfxThrowOleException(hr);
    }

    public static void SerializeObject(CObject* p, CArchive* ar)
    {
    }

    public static void DeleteMemory(void* p)
    {
        delete(p);
    }

    public static void DoDataExchange(CWnd* p, CDataExchange* pDX)
    {
    }

    public static void DisableWnd(CWnd* p)
    {
        // The window handle is read from offset 28, the same field that EnableWnd and the timer
        // helpers use.
        EnableWindow(*(HWND__**)((byte*)p + 28), 0);
    }

    public static void EnableWnd(CWnd* p)
    {
        EnableWindow(*(HWND__**)((byte*)p + 28), 1);
    }

    public static void AppInitInstance(CExample6App* p)
    {
        InitInstance((CWinApp*)p);
    }

    public static void AboutDlgOnCancel(CAboutDlg* p)
    {
        OnCancel((CDialog*)p);
    }

    public static void AboutDlgDoDataExchange(CAboutDlg* p, CDataExchange* pDX)
    {
    }

    public static void ThrowOutOfMemory()
    {
        ThrowHResult(unchecked((int)0x8007000E));
    }

    public static int IsModified(CDocument* p)
    {
        // The int at offset 68 is the same field that SetModifiedFlag writes.
        return *(int*)((byte*)p + 68);
    }

    public static void SetModifiedFlag(CDocument* p, int bModified)
    {
        *(int*)((byte*)p + 68) = bModified;
    }

    public static int DocOnNewDocument(CExample6Doc* p)
    {
        // Any nonzero result from the base call is narrowed to exactly 1.
        if (OnNewDocument((CDocument*)p) != 0)
        {
            return 1;
        }

        return 0;
    }

    public static int DocOnOpenDocument(CExample6Doc* p, ushort* lpszPathName)
    {
        return 1;
    }

    public static void DocSerialize(CExample6Doc* p, CArchive* ar)
    {
    }

    public static FBAPs* WaveGetFbaps(SimpleWaveAction* p, int globalTime, FBAPs* lastFBAPs, AFM* afm)
    {
        FBAPs* fbaps;
        FBAPs* constructedFbaps;

        // Local time is measured from the action's start time, stored at offset 4.
        int t = globalTime - *(int*)((byte*)p + 4);

        // The 12-byte parameter object is created lazily on the first call and cached at offset 8,
        // so later calls reuse it.
        if (*(FBAPs**)((byte*)p + 8) == null)
        {
            fbaps = (FBAPs*)@new(12u);
            bool constructed = false;
            try
            {
                if (fbaps != null)
                {
                    constructedFbaps = ConstructFbaps(fbaps);
                }
                else
                {
                    constructedFbaps = null;
                }
                constructed = true;
            }
            finally
            {
                // If the constructor throws, the flag is still false and the raw allocation is
                // freed, so the memory is not leaked.
                if (!constructed)
                {
                    delete(fbaps);
                }
            }
            *(FBAPs**)((byte*)p + 8) = constructedFbaps;
        }

        // The parameter oscillates with local time. For example, at t = 0 the argument is 3.333,
        // whose sine is about -0.1906, giving the value 57171.
        SetParameter(*(FBAPs**)((byte*)p + 8), 32, (int)((float)Math.Sin((t + 1000) * 0.0033333334f) * -300000f));
        // The parameters are only returned during the first 500 time units; after that the action
        // reports null, even though the value above is still updated.
        if (t < 500)
        {
            return *(FBAPs**)((byte*)p + 8);
        }

        return null;
    }

    public static void DocOnSpeechFrame(CExample6Doc* p, Visagesapi5tts* vtts, FBAPs* faps, CodingParameters* cp, int pts)
    {
    }

    public static void DestroyWaveAction(SimpleWaveAction* p)
    {
        DestroySimpleFbaAction((SimpleFbaAction*)p);
    }

    public static void DestroyPointingRAction(SimplePointingRAction* p)
    {
        DestroySimpleFbaAction((SimpleFbaAction*)p);
    }

    public static void DestroyPointingLAction(SimplePointingLAction* p)
    {
        DestroySimpleFbaAction((SimpleFbaAction*)p);
    }

    public static void StartAction(CExample6Doc* p)
    {
        // The action at offset 92 and the player at offset 84 must both be set; otherwise nothing
        // happens. StopAction applies the same checks before removing the track.
        FbaAction* action = *(FbaAction**)((byte*)p + 92);
        if (action != null)
        {
            FAPlayer* player = *(FAPlayer**)((byte*)p + 84);
            if (player != null)
            {
                AddTrack(player, action);
            }
        }
    }

    public static void StopAction(CExample6Doc* p)
    {
        FbaAction* action = *(FbaAction**)((byte*)p + 92);
        if (action != null)
        {
            FAPlayer* player = *(FAPlayer**)((byte*)p + 84);
            if (player != null)
            {
                RemoveTrack(player, action);
            }
        }
    }

    public static void PrepareWrite(ATL.CSimpleStringT* p, int nLength)
    {
        // The string header sits 16 bytes before the character pointer. Its data length is at +4,
        // its allocated length at +8, and its reference count at +12.
        ATL.CStringData* d = (ATL.CStringData*)(*(byte**)p - 16);
        int dataLength = *(int*)((byte*)d + 4);
        // The requested length is raised to the current data length, so a write never shrinks the
        // buffer below existing content.
        if (dataLength > nLength)
        {
            nLength = dataLength;
        }
        // A buffer shared by more than one string is forked rather than reallocated in place.
        if (*(int*)((byte*)d + 12) > 1)
        {
            Fork(p, nLength);
        }
        else
        {
            int allocLength = *(int*)((byte*)d + 8);
            if (allocLength < nLength)
            {
                int newLength = allocLength;
                // Growth is doubling up to 1024 and +1024 above that, then raised to the request
                // if still short. For example, 600 needing 700 becomes 1200; 2000 needing 2100
                // becomes 3024; 10 needing 50 becomes 50.
                if (newLength > 1024)
                {
                    newLength = newLength + 1024;
                }
                else
                {
                    newLength = newLength << 1;
                }
                if (newLength < nLength)
                {
                    newLength = nLength;
                }
                Reallocate(p, newLength);
            }
        }
    }

    public static int MainFramePreCreateWindow(CMainFrame* p, tagCREATESTRUCTW* cs)
    {
        if (FramePreCreateWindow((CFrameWnd*)p, cs) != 0)
        {
            return 1;
        }
        return 0;
    }

    public static int OnEraseBkgnd(COpenGLWnd* p, CDC* pDC)
    {
        return 1;
    }

    public static int OpenGLPreCreateWindow(COpenGLWnd* p, tagCREATESTRUCTW* cs)
    {
        *(int*)((byte*)cs + 32) = *(int*)((byte*)cs + 32) | 0x06000020;
        *(ushort**)((byte*)cs + 40) = AfxRegisterWndClass(0x2b, LoadCursorW(null, (ushort*)32512), null, null);
        // The style bits and the class registered with the arrow-style cursor are set on cs before
        // the base view's PreCreateWindow sees it.
        return PreCreateWindow((CView*)p, cs);
    }

    public static void OpenGLOnSize(COpenGLWnd* p, uint nType, int cx, int cy)
    {
        // Default processing runs first. The viewport is only rebuilt for positive sizes and when
        // nType is not 1. The context is made current because the GL calls act on the current
        // context.
        Default((CWnd*)p);
        if ((0 < cx) && (0 < cy) && (nType != 1))
        {
            MakeContextCurrent(p);
            SetupViewport(p, cx, cy);
        }
    }

    public static void OnLButtonUp(COpenGLWnd* p, uint nFlags, CPoint point)
    {
        // Timer 1 is stopped and two flags are cleared on release of the left button.
        KillTimer(*(HWND__**)((byte*)p + 28), 1);
        *(sbyte*)((byte*)p + 4154) = 0;
        *(sbyte*)((byte*)p + 4137) = 0;
    }

    public static void StartTimers(COpenGLWnd* p)
    {
        // Timer 2 fires every 20 ms, and timer 3 is set with a zero interval.
        SetTimer(*(HWND__**)((byte*)p + 28), 2, 20, null);
        SetTimer(*(HWND__**)((byte*)p + 28), 3, 0, null);
    }

    public static void OnMButtonUp(COpenGLWnd* p, uint nFlags, CPoint point)
    {
        *(sbyte*)((byte*)p + 4136) = 0;
    }

    public static void SetupViewport(COpenGLWnd* p, int width, int height)
    {
        // Height is forced to at least 1 so the aspect ratio below never divides by zero. For
        // example, 800 by 600 gives 1.333.
        if (height == 0)
        {
            height = 1;
        }
        *(int*)((byte*)p + 4268) = width;
        *(int*)((byte*)p + 4272) = height;
        glViewport(0, 0, width, height);
        glMatrixMode(0x1701);
        glLoadIdentity();
        // Field of view, near plane and far plane come from offsets 4240, 4256 and 4264. The
        // aspect ratio is the window's own width divided by its height.
        gluPerspective(*(double*)((byte*)p + 4240), (float)width / height, *(double*)((byte*)p + 4256), *(float*)((byte*)p + 4264));
        glMatrixMode(0x1700);
    }

    public static void SetRenderMode(COpenGLWnd* p, int newMode)
    {
        // Only modes 0 and 3 change GL state; any other value is just stored at offset 4292.
        if (newMode != 0)
        {
            if (newMode == 3)
            {
                // The byte at offset 4296 selects which faces the polygon mode applies to, and
                // whether face culling is turned on.
                if (*(byte*)((byte*)p + 4296) == 0)
                {
                    glPolygonMode(0x408, 0x1b02);
                }
                else
                {
                    glPolygonMode(0x404, 0x1b02);
                }

                glEnable(0xb50);
                glEnable(0x4000);
                glEnable(0xde1);

                if (*(byte*)((byte*)p + 4296) == 0)
                {
                    glDisable(0xb44);
                }
                else
                {
                    glEnable(0xb44);
                    glCullFace(0x405);
                }
            }
        }
        else
        {
            if (*(byte*)((byte*)p + 4296) == 0)
            {
                glPolygonMode(0x408, 0x1b01);
            }
            else
            {
                glPolygonMode(0x404, 0x1b01);
            }

            glEnable(0xb50);
            glEnable(0x4000);
            glDisable(0xb57);
            glDisable(0xde1);

            if (*(byte*)((byte*)p + 4296) == 0)
            {
                glDisable(0xb44);
            }
            else
            {
                glEnable(0xb44);
                glCullFace(0x405);
            }
        }
        *(int*)((byte*)p + 4292) = newMode;
    }

    /// <summary>
    /// The anchor point is at 4208 for x and 4212 for y. The y offset goes to 4216 and the x offset
    /// to 4220, each scaled by 0.1. For example, dragging from x 100 to 130 stores 3.0.
    /// </summary>
    public static void OnMouseDrag(COpenGLWnd* p, int x, int y)
    {
        *(float*)((byte*)p + 4216) = (float)((y - *(float*)((byte*)p + 4212)) * 0.1);
        *(float*)((byte*)p + 4220) = (float)((x - *(float*)((byte*)p + 4208)) * 0.1);
    }

    public static void ReleaseVector(std.vector* p)
    {
        // The buffer pointer at +4 is freed and the three fields are zeroed. A second call
        // therefore finds null and frees nothing.
        void* buffer = *(void**)((byte*)p + 4);
        if (buffer != null)
        {
            delete(buffer);
        }
        *(int*)((byte*)p + 4) = 0;
        *(int*)((byte*)p + 8) = 0;
        *(int*)((byte*)p + 12) = 0;
    }

    public static void DestroyRange(std.vector* p, Point3d* _First, Point3d* _Last)
    {
    }

    public static FBAPs* ExpressionGetFbaps(SimpleFacialExpression* p, int globalTime, FBAPs* lastFBAPs, AFM* afm)
    {
        // When the flag at offset 64 is zero, the base parameters at offset 16 are returned
        // unchanged.
        if (*(int*)((byte*)p + 64) == 0)
        {
            return *(FBAPs**)((byte*)p + 16);
        }

        int t = globalTime - *(int*)((byte*)p + 4);
        // Past the duration stored at offset 60 the expression ends and returns null.
        if (t > *(int*)((byte*)p + 60))
        {
            return null;
        }

        // The delta is taken from the previous time at offset 24 before that field is overwritten,
        // so each call advances only by the time since the last call.
        int delta = t - *(int*)((byte*)p + 24);
        *(int*)((byte*)p + 24) = t;
        double elapsed = t;

        float rate;
        float sign;
        // Three phases are used. Before the attack time at +32, intensity rises by delta/attack.
        // It then holds until attack plus the hold time at +40. After that it falls by
        // delta/decay, with decay at +48. For example, with attack 200 and t moving from 100 to
        // 150, intensity rises by 0.25.
        if (!(elapsed < *(double*)((byte*)p + 32)))
        {
            if (!(elapsed < *(double*)((byte*)p + 40) + *(double*)((byte*)p + 32)))
            {
                rate = (float)(delta / *(double*)((byte*)p + 48));
                sign = -1f;
            }
            else
            {
                rate = 0f;
                sign = 0f;
            }
        }
        else
        {
            rate = (float)(delta / *(double*)((byte*)p + 32));
            sign = 1f;
        }

        float intensity = sign * rate + *(float*)((byte*)p + 8);
        *(float*)((byte*)p + 8) = intensity;
        // Intensity is clamped to the range 0 to 1 after each step.
        if (intensity > 1.0)
        {
            *(float*)((byte*)p + 8) = 1f;
        }
        if (*(float*)((byte*)p + 8) < 0.0)
        {
            *(float*)((byte*)p + 8) = 0f;
        }
        // The parameters at +16 are blended toward those at +20 by the weight at +12 times the
        // clamped intensity.
        interpolate(*(FBAPs**)((byte*)p + 16), *(FBAPs**)((byte*)p + 20), *(float*)((byte*)p + 12) * *(float*)((byte*)p + 8));
        return *(FBAPs**)((byte*)p + 16);
    }
}
