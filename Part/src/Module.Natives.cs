/*
 * Declares the managed entry points through which the program reaches native code: the Windows
 * API, the C runtime, MFC application, document, frame, dialog and view calls, OpenGL and GLU
 * rendering, JPEG decoding, and the player, parameter, action, speech and VRML calls. Every method
 * is a static extern with an unmanaged implementation, so no managed body runs and nothing here
 * checks arguments. All objects cross the boundary as raw pointers to the opaque structs of
 * NativeTypes, which leaves allocation, lifetime and thread affinity entirely to the callers.
 * Several calls come in pairs that share a pointer type, such as ConstructAfm and DestroyAfm or
 * fopen and fclose, so a value obtained from one is what the other expects.
 * SuppressUnmanagedCodeSecurity makes the runtime skip the unmanaged-code permission stack walk on
 * each call.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal unsafe partial class Module
{
    /// <summary>
    /// Each declaration in this class binds to a native function in the same image. PreserveSig
    /// keeps the native return value as is, so failures show up as zero, null or error codes, never
    /// as managed exceptions.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void Example6p(CWinApp* _Example6);

    /// <summary>
    /// Takes the same CWinApp pointer as Example6p and returns nothing, so its effect shows only
    /// through native state.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void Example6q(CWinApp* _Example6);

    /// <summary>
    /// Same shape as Example6p and Example6q: a CWinApp pointer in, no result.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void Example6r(CWinApp* _Example6);

    /// <summary>
    /// Win32 atomic swap: stores _Value at *_Target and returns the value that was there before. If
    /// _Target is 0 and _Value is 1, it returns 0 and _Target becomes 1. A 0 result therefore means
    /// this caller made the change.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int InterlockedExchange(int* _Target, int _Value);

    /// <summary>
    /// Returns the identifier of the system ANSI code page, the value MultiByteToWideChar accepts
    /// as _CodePage for narrow text.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint GetACP();

    /// <summary>
    /// Copies locale data for _LCType into _Buf and returns the number of chars written, including
    /// the terminator, or 0 on failure. With _Count 0 it writes nothing and returns the size
    /// needed, so a caller can size the buffer first.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int GetLocaleInfoA(uint _Locale, uint _LCType, sbyte* _Buf, int _Count);

    /// <summary>
    /// Returns the locale of the calling thread, a value that can be passed to GetLocaleInfoA as
    /// _Locale.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint GetThreadLocale();

    /// <summary>
    /// Win32 reads the structure's size field before filling it. Because the managed struct is
    /// empty, the caller supplies native-sized storage with that field set. Returns nonzero on
    /// success.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int GetVersionExW(_OSVERSIONINFOW* _VersionInformation);

    /// <summary>
    /// MFC throws a native OLE exception carrying _Stat and does not return to the caller.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void AfxThrowOleException(int _Stat);

    /// <summary>
    /// MFC throws a native memory exception and does not return.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void AfxThrowMemoryException();

    /// <summary>
    /// Atomically subtracts one and returns the new value. A result of 0 means the count has just
    /// reached zero: an addend of 1 comes back as 0.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int InterlockedDecrement(int* _Addend);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void delete(void* _Memory);

    /// <summary>
    /// Native operator new for _Size bytes. Construct* calls receive storage like this as their
    /// first argument.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* @new(uint _Size);

    /// <summary>
    /// Sends a paint message directly to the window if its update region is not empty. The result
    /// is nonzero on success.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int UpdateWindow(HWND__* _Wnd);

    /// <summary>
    /// Copies _Size bytes and, unlike a plain copy, stays correct when the source and destination
    /// ranges overlap. Returns _Dst.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* memmove(void* _Dst, void* _Src, uint _Size);

    /// <summary>
    /// Initialises the application object in the storage at _App, using _AppName as a UTF-16
    /// string, and returns a pointer of the same type.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [SuppressUnmanagedCodeSecurity]
    public static extern CWinApp* ConstructWinApp(CWinApp* _App, ushort* _AppName);

    /// <summary>
    /// Runs the application's start-up step on the given object.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void InitInstance(CWinApp* _Example6);

    /// <summary>
    /// Hands a window and an int message value to native code and returns its int result unchanged.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int PreTranslateMessage(CWnd* _Wnd, int _Msg);

    /// <summary>
    /// Tears down a command-line object built by ConstructCommandLineInfo. The storage it lives in
    /// stays with the caller.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void DestroyCommandLineInfo(CCommandLineInfo* _Info);

    /// <summary>
    /// Fills _Info from the application's command line and returns the native int result.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int ParseCommandLine(CWinApp* _Example6, CCommandLineInfo* _Info);

    /// <summary>
    /// Takes the same pair of pointers as ParseCommandLine, the application and the command-line
    /// object.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ParseParam(CWinApp* _Example6, CCommandLineInfo* _Info);

    /// <summary>
    /// Initialises a command-line object in caller storage. It is then filled by ParseCommandLine
    /// and torn down by DestroyCommandLineInfo.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [SuppressUnmanagedCodeSecurity]
    public static extern CCommandLineInfo* ConstructCommandLineInfo(CCommandLineInfo* _Info);

    /// <summary>
    /// Registers a document template with the application. A CSingleDocTemplate pointer is passed
    /// here as the CDocTemplate base.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void AddDocTemplate(CWinApp* _App, CDocTemplate* _Template);

    /// <summary>
    /// Initialises a single-document template in _Template from a resource ID and three
    /// runtime-class descriptors: document, frame and view.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [SuppressUnmanagedCodeSecurity]
    public static extern CSingleDocTemplate* CSingleDocTemplate(CSingleDocTemplate* _Template, uint _IDResource, CRuntimeClass* _DocClass, CRuntimeClass* _FrameClass, CRuntimeClass* _ViewClass);

    /// <summary>
    /// MFC loads the standard profile settings and keeps a most-recently-used file list of up to
    /// _MaxMRU entries. A value of 0 keeps no list.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void LoadStdProfileSettings(CWinApp* _App, uint _MaxMRU);

    /// <summary>
    /// Makes MFC store profile settings in the registry under the key named by the UTF-16 string.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void SetRegistryKey(CWinApp* _App, ushort* _RegistryKey);

    /// <summary>
    /// Initialises a dialog object in caller storage from template _IDTemplate. A null _Parent lets
    /// MFC pick the owner window.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [SuppressUnmanagedCodeSecurity]
    public static extern CDialog* ConstructDialog(CDialog* _Dialog, uint _IDTemplate, CWnd* _Parent);

    /// <summary>
    /// Enables the window when _Enable is nonzero and disables it when it is 0. Returns nonzero if
    /// the window was disabled before the call.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int EnableWindow(HWND__* _Wnd, int _Enable);

    /// <summary>
    /// MFC closes a modal dialog with a cancel result.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void OnCancel(CDialog* _Dialog);

    /// <summary>
    /// Runs the dialog modally and blocks until it closes. Returns the code the dialog ended with,
    /// or -1 if it could not be created.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int DoModal(CDialog* _Dialog);

    /// <summary>
    /// Returns the string manager that ATL strings use to allocate, reallocate and free their
    /// buffers.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern ATL.IAtlStringMgr* AfxGetStringManager();

    /// <summary>
    /// Releases memory through the native delete operator. It takes an untyped pointer and runs no
    /// destructor.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void OperatorDelete(void* _Memory);

    /// <summary>
    /// Raises a native C++ exception from _Exception, described by _ThrowInfo. Control never comes
    /// back to the caller.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void _CxxThrowException(void* _Exception, _s__ThrowInfo* _ThrowInfo);

    /// <summary>
    /// Takes no arguments and returns nothing, so whatever it reports stays on the native side.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void RaiseError();

    /// <summary>
    /// Compares two UTF-16 strings without regard to case. Returns 0 when they are equal, and a
    /// negative or positive value when _String1 sorts before or after _String2.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int _wcsicmp(ushort* _String1, ushort* _String2);

    /// <summary>
    /// Returns a pointer into _Str at the first occurrence of _SubStr, or null if there is none.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern ushort* wcsstr(ushort* _Str, ushort* _SubStr);

    /// <summary>
    /// Converts narrow text in _CodePage to UTF-16. With _MultiByteCount -1 the input is read up to
    /// its terminator, and the count returned includes it, so "abc" gives 4. With _WideCharCount 0
    /// it only returns the size needed. A result of 0 means failure.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int MultiByteToWideChar(uint _CodePage, uint _Flags, sbyte* _MultiByteStr, int _MultiByteCount, ushort* _WideCharStr, int _WideCharCount);

    /// <summary>
    /// Counts UTF-16 units up to, but not including, the terminator.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint wcslen(ushort* _String);

    /// <summary>
    /// Returns the MFC thread object for the calling thread.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern CWinThread* AfxGetThread();

    /// <summary>
    /// MFC clears the document's data.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void DeleteContents(CDocument* _Document);

    /// <summary>
    /// MFC resets the document for a new file. Returns nonzero to continue and 0 to abandon the new
    /// document.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int OnNewDocument(CDocument* _Document);

    /// <summary>
    /// Initialises a SimpleFbaAction in caller storage. DestroySimpleFbaAction takes the same
    /// pointer.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [SuppressUnmanagedCodeSecurity]
    public static extern SimpleFbaAction* ConstructSimpleFbaAction(SimpleFbaAction* _Action);

    /// <summary>
    /// Writes _Value into the parameter set at position _Index.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void SetParameter(FBAPs* _FBAPs, int _Index, int _Value);

    /// <summary>
    /// Initialises an FBAPs in caller storage, ready for SetParameter and SetParameterMask.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [SuppressUnmanagedCodeSecurity]
    public static extern FBAPs* ConstructFbaps(FBAPs* _FBAPs);

    /// <summary>
    /// Returns the VRMLModel held by the player. The same pointer type is what accept and render
    /// take.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern VRMLModel* GetModel(FAPlayer* _Player);

    /// <summary>
    /// Same shape as SetParameter, index and value, aimed at the mask side of the same FBAPs.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void SetParameterMask(FBAPs* _FBAPs, int _Index, int _Value);

    /// <summary>
    /// Narrow-text overload. U1 marshals the result as one byte, where a nonzero byte means true.
    /// The default four-byte bool marshalling would read past a one-byte native result.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern bool Speak(Visagesapi5tts* _Tts, sbyte* _Text, int _Flags);

    /// <summary>
    /// Closes a stream opened by fopen and returns 0 on success or EOF on failure. The pointer is
    /// not valid afterwards.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int fclose(_iobuf* _File);

    /// <summary>
    /// Reads at most _MaxCount - 1 bytes, stops after a newline, and always null-terminates the
    /// buffer. Returns null at end of file or on error. With _MaxCount 80 and a 200-byte line, the
    /// first call returns 79 bytes with no newline.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern sbyte* fgets(sbyte* _Buf, int _MaxCount, _iobuf* _File);

    /// <summary>
    /// Opens _Filename in the mode given by _Mode and returns null on failure.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern _iobuf* fopen(sbyte* _Filename, sbyte* _Mode);

    /// <summary>
    /// Adds an action to the player. RemoveTrack takes the same pair of pointers.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void AddTrack(FAPlayer* _Player, FbaAction* _Action);

    /// <summary>
    /// Removes an action from the player, taking the same pointers that AddTrack was given.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void RemoveTrack(FAPlayer* _Player, FbaAction* _Action);

    /// <summary>
    /// Initialises a SimpleVORAction in caller storage.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [SuppressUnmanagedCodeSecurity]
    public static extern SimpleVORAction* ConstructSimpleVorAction(SimpleVORAction* _Action);

    /// <summary>
    /// Initialises an FAPlayer in caller storage, before tracks, AFM or playback calls use it.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [SuppressUnmanagedCodeSecurity]
    public static extern FAPlayer* ConstructPlayer(FAPlayer* _Player);

    /// <summary>
    /// Initialises a document object in caller storage.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [SuppressUnmanagedCodeSecurity]
    public static extern CDocument* ConstructDocument(CDocument* _Document);

    /// <summary>
    /// Tears down an action built by ConstructSimpleFbaAction.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void DestroySimpleFbaAction(SimpleFbaAction* _Action);

    /// <summary>
    /// Ends the process with _Code after running C runtime cleanup. It never returns.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void exit(int _Code);

    /// <summary>
    /// Shows a modal message box and returns the ID of the button pressed, or 0 on failure. A null
    /// _Wnd gives the box no owner.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int MessageBoxW(HWND__* _Wnd, ushort* _Text, ushort* _Caption, uint _Type);

    /// <summary>
    /// Starts playback on the player.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void Play(FAPlayer* _Player);

    /// <summary>
    /// Selects a voice by its narrow name and returns the native int result.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int SetVoice(Visagesapi5tts* _Tts, sbyte* _Voice);

    /// <summary>
    /// Initialises the speech object in _Tts with the named voice and returns a pointer of the same
    /// type.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [SuppressUnmanagedCodeSecurity]
    public static extern Visagesapi5tts* Visagesapi5tts(Visagesapi5tts* _Tts, sbyte* _Voice);

    /// <summary>
    /// Tears down an FbaFileAction, such as the one returned by the file overload of AddTrack.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void DestroyFileAction(FbaFileAction* _Action);

    /// <summary>
    /// File overload of AddTrack: takes a narrow path plus two ints and returns the FbaFileAction
    /// it created.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern FbaFileAction* AddTrack(FAPlayer* _Player, sbyte* _File, int _Value, int _Flag);

    /// <summary>
    /// Attaches an AFM to the player.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void SetAfm(FAPlayer* _Player, AFM* _Afm);

    /// <summary>
    /// Initialises an AFM in caller storage from the narrow file name. DestroyAfm undoes it.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [SuppressUnmanagedCodeSecurity]
    public static extern AFM* ConstructAfm(AFM* _Afm, sbyte* _AfmFile);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void DestroyAfm(AFM* _Afm);

    /// <summary>
    /// Wide-text overload of Speak, with the same one-byte bool result.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern bool Speak(Visagesapi5tts* _Tts, ushort* _Text, int _Flags);

    /// <summary>
    /// Blocks the calling thread for at least _Milliseconds. A value of 0 only gives up the rest of
    /// the time slice.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void Sleep(uint _Milliseconds);

    /// <summary>
    /// Plays one action on the player.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void PlayTrack(FAPlayer* _Player, FbaAction* _Action);

    /// <summary>
    /// Returns MFC's per-module state.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern AFX_MODULE_STATE* AfxGetModuleState();

    /// <summary>
    /// Loads a toolbar resource named by a UTF-16 string and returns nonzero on success.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int LoadToolBar(CToolBar* _ToolBar, ushort* _ResourceName);

    /// <summary>
    /// Initialises a toolbar in caller storage. It is paired with DestroyToolBar.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [SuppressUnmanagedCodeSecurity]
    public static extern CToolBar* ConstructToolBar(CToolBar* _ToolBar);

    /// <summary>
    /// Initialises a status bar in caller storage. It is paired with DestroyStatusBar.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [SuppressUnmanagedCodeSecurity]
    public static extern CStatusBar* ConstructStatusBar(CStatusBar* _StatusBar);

    /// <summary>
    /// Initialises a frame window in caller storage. It is paired with DestroyFrameWnd.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [SuppressUnmanagedCodeSecurity]
    public static extern CFrameWnd* ConstructFrameWnd(CFrameWnd* _Frame);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void DestroyFrameWnd(CFrameWnd* _Frame);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void DestroyStatusBar(CStatusBar* _StatusBar);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void DestroyToolBar(CToolBar* _ToolBar);

    /// <summary>
    /// Docks the bar in the frame. A null _Rect lets MFC choose where. Docking works only after
    /// EnableDocking on the frame and EnableBarDocking on the bar.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void DockControlBar(CFrameWnd* _Frame, CControlBar* _Bar, uint _DockBarID, tagRECT* _Rect);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void EnableDocking(CFrameWnd* _Frame, uint _DockStyle);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void EnableBarDocking(CControlBar* _Bar, uint _DockStyle);

    /// <summary>
    /// Sets the status bar panes from _Count IDs read from _IDArray. Returns nonzero on success.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int SetIndicators(CStatusBar* _StatusBar, uint* _IDArray, int _Count);

    /// <summary>
    /// Base frame creation handler: returns 0 to go on and -1 to stop the window being created.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int FrameOnCreate(CFrameWnd* _Frame, tagCREATESTRUCTW* _Cs);

    /// <summary>
    /// Lets the base frame adjust the create structure. Returns nonzero to continue creation.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int FramePreCreateWindow(CFrameWnd* _Frame, tagCREATESTRUCTW* _Cs);

    /// <summary>
    /// Returns the template at *_Position and moves *_Position forward. The loop ends when
    /// *_Position becomes null.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern CDocTemplate* GetNextDocTemplate(CWinApp* _App, __POSITION** _Position);

    /// <summary>
    /// Start of the template walk: returns null when no template is registered.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern __POSITION* GetFirstDocTemplatePosition(CWinApp* _App);

    /// <summary>
    /// Stops timer _IDEvent on the window. This must be the same window and ID that SetTimer used.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int KillTimer(HWND__* _Wnd, uint _IDEvent);

    /// <summary>
    /// Passes the message being handled to the default window procedure and returns its result.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int Default(CWnd* _Wnd);

    /// <summary>
    /// Counts bytes up to, but not including, the terminator.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint strlen(sbyte* _String);

    /// <summary>
    /// Makes the GL context current on this thread, with _Dc as its drawing target. A null context
    /// releases the current one.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int wglMakeCurrent(HDC__* _Dc, HGLRC__* _Context);

    /// <summary>
    /// Shows the back buffer on a double-buffered pixel format.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int SwapBuffers(HDC__* _Dc);

    /// <summary>
    /// A window's pixel format can be set only once. It must be set before wglCreateContext is
    /// called for that DC.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int SetPixelFormat(HDC__* _Dc, int _Format, tagPIXELFORMATDESCRIPTOR* _Pfd);

    /// <summary>
    /// Returns the 1-based index of the closest matching pixel format, or 0 if none matches.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int ChoosePixelFormat(HDC__* _Dc, tagPIXELFORMATDESCRIPTOR* _Pfd);

    /// <summary>
    /// Base view hook that can adjust the create structure. Returns nonzero to continue.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int PreCreateWindow(CView* _View, tagCREATESTRUCTW* _Cs);

    /// <summary>
    /// Loads a cursor. A null _Instance selects a system cursor.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern HICON__* LoadCursorW(HINSTANCE__* _Instance, ushort* _CursorName);

    /// <summary>
    /// Registers, or reuses, a window class with the given style, cursor, brush and icon. Returns
    /// its name.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern ushort* AfxRegisterWndClass(uint _ClassStyle, HICON__* _Cursor, HBRUSH__* _Background, HICON__* _Icon);

    /// <summary>
    /// Releases C runtime heap memory.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void free(void* _Memory);

    /// <summary>
    /// Returns one recorded error flag and clears it. Callers loop until it returns 0 to drain
    /// every flag.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint glGetError();

    /// <summary>
    /// Returns a static error text. The caller must not free it.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern byte* gluErrorString(uint _glError);

    /// <summary>
    /// Loads a bitmap file into an image record and returns null on failure.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern _AUX_RGBImageRec* auxDIBImageLoadW(ushort* _File);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glTexParameteri(uint _Target, uint _Pname, int _Param);

    /// <summary>
    /// Uploads pixels to the bound texture. Classic GL needs each side to be a power of two, plus
    /// twice the border.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glTexImage2D(uint _Target, int _Level, int _Internalformat, int _Width, int _Height, int _Border, uint _Format, uint _Type, void* _Pixels);

    /// <summary>
    /// Resamples an image between sizes. Both buffers belong to the caller, and a 0 result means
    /// success.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int gluScaleImage(uint _Format, int _Widthin, int _Heightin, uint _Typein, void* _Datain, int _Widthout, int _Heightout, uint _Typeout, void* _Dataout);

    /// <summary>
    /// Writes the queried state value or values into _Params.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glGetIntegerv(uint _Pname, int* _Params);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* NewArray(uint _Size);

    /// <summary>
    /// Decodes JPEG data described by the properties block. _IOType selects what is read, and
    /// negative results are errors.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int ijlRead(_JPEG_CORE_PROPERTIES* _IJLibOBJ, int _IOType);

    /// <summary>
    /// Prepares the properties block. It runs before any ijlRead.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int ijlInit(_JPEG_CORE_PROPERTIES* _JPEGProps);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glBindTexture(uint _Target, uint _Texture);

    /// <summary>
    /// Writes _N unused texture names into _Textures. Binding one with glBindTexture creates the
    /// texture.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glGenTextures(int _N, uint* _Textures);

    /// <summary>
    /// Byte-wise comparison: 0 when the strings are equal, otherwise negative or positive.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int strcmp(sbyte* _Str1, sbyte* _Str2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glClear(uint _Mask);

    /// <summary>
    /// Restores the state saved by the matching glPushAttrib.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glPopAttrib();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glPopMatrix();

    /// <summary>
    /// Closes a glBegin block. Vertex calls are valid only between glBegin and glEnd.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glEnd();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glVertex3f(float _X, float _Y, float _Z);

    /// <summary>
    /// Sets the texture coordinate that the next glVertex3f uses.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glTexCoord2f(float _S, float _T);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glBegin(uint _Mode);

    /// <summary>
    /// Multiplies the current matrix, so glLoadIdentity comes first.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glOrtho(double _Left, double _Right, double _Bottom, double _Top, double _ZNear, double _ZFar);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glLoadIdentity();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glPushMatrix();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glMatrixMode(uint _Mode);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glEnable(uint _Cap);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glDisable(uint _Cap);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glPushAttrib(uint _Mask);

    /// <summary>
    /// Multiplies the current matrix with a perspective projection. _FovY is in degrees.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void gluPerspective(double _FovY, double _Aspect, double _ZNear, double _ZFar);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glViewport(int _X, int _Y, int _Width, int _Height);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glCullFace(uint _Mode);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glPolygonMode(uint _Face, uint _Mode);

    /// <summary>
    /// Returns a new GL context for the DC, or null on failure. The DC's pixel format is set
    /// beforehand.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern HGLRC__* wglCreateContext(HDC__* _Dc);

    /// <summary>
    /// Initialises a client-area DC for the window in caller storage.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [SuppressUnmanagedCodeSecurity]
    public static extern CClientDC* CClientDC(CClientDC* _Dc, CWnd* _Wnd);

    /// <summary>
    /// CWnd overload: takes a CWnd pointer instead of a raw handle, with the same text, caption and
    /// type.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int MessageBoxW(CWnd* _Wnd, ushort* _Text, ushort* _Caption, uint _Type);

    /// <summary>
    /// Base view creation handler: returns 0 to go on and -1 to stop creation.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int OnCreate(CView* _View, tagCREATESTRUCTW* _Cs);

    /// <summary>
    /// Passes the fit traverser, eight float buffers and a std.vector pointer into native code.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void getModelTransform(VRMLFitToScreenTraverser* _FitToScreen, float* _ModelViewMatrix, float* _ModelViewInverseMatrix, float* _ProjectionMatrix, float* _ModelViewProjectionMatrix, float* _ModelViewInverseFitMatrix, float* _ModelViewProjectionFitMatrix, float* _FitProjectionMatrix, std.vector* _SensorOrientations);

    /// <summary>
    /// Runs _Traverser over _Node within _Model.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void accept(VRMLModel* _Model, VRMLNode* _Node, VRMLTraverser* _Traverser);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void fitIt(VRMLFitToScreenTraverser* _FitToScreen);

    /// <summary>
    /// Initialises the fit traverser in caller storage. It is later used by accept, fitIt and
    /// getModelTransform.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [SuppressUnmanagedCodeSecurity]
    public static extern VRMLFitToScreenTraverser* VRMLFitToScreenTraverser(VRMLFitToScreenTraverser* _FitToScreen);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glBlendFunc(uint _Sfactor, uint _Dfactor);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glHint(uint _Target, uint _Mode);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glDepthFunc(uint _Func);

    /// <summary>
    /// Depth clear value. Inputs are clamped to the range 0 to 1.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glClearDepth(double _Depth);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glClearColor(float _Red, float _Green, float _Blue, float _Alpha);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glShadeModel(uint _Mode);

    /// <summary>
    /// Draws the model through the renderer.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void render(BaseOGLVRMLModelRenderer* _Renderer, VRMLModel* _Model);

    /// <summary>
    /// Sets the text of pane _Index. A nonzero _Update repaints the pane at once.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int SetPaneText(CStatusBar* _StatusBar, int _Index, ushort* _Text, int _Update);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void reshape(BaseOGLVRMLModelRenderer* _Renderer);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glRotatef(float _Angle, float _X, float _Y, float _Z);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glTranslatef(float _X, float _Y, float _Z);

    /// <summary>
    /// Replaces the current matrix with 16 floats in column-major order.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void glLoadMatrixf(float* _M);

    /// <summary>
    /// Fills the structure with the current time, including milliseconds.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void _ftime(_timeb* _Timeb);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void renderAct(BaseOGLVRMLModelRenderer* _Renderer);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void Invalidate(CView* _View);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void resetProjection(BaseOGLVRMLModelRenderer* _Renderer);

    /// <summary>
    /// Deletes a GL context. If the context is current, it is released first.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int wglDeleteContext(HGLRC__* _Context);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [SuppressUnmanagedCodeSecurity]
    public static extern BaseOGLVRMLModelRenderer* BaseOGLVRMLModelRenderer(BaseOGLVRMLModelRenderer* _Renderer);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [SuppressUnmanagedCodeSecurity]
    public static extern CView* CView(CView* _View);

    /// <summary>
    /// Takes two parameter sets and a double start value.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void interpolate(FBAPs* _FBAPs, FBAPs* _LerpingValues, double _StartIntensity);

    /// <summary>
    /// Compares at most _MaxCount chars without regard to case, and returns 0 when those chars
    /// match.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int _strnicmp(sbyte* _String1, sbyte* _String2, uint _MaxCount);

    /// <summary>
    /// C runtime start-up for a wide-character Windows program. It sets up the runtime, runs
    /// wWinMain and exits with its result.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint _wWinMainCRTStartup();

    /// <summary>
    /// Gives the string its own buffer of at least _Length chars before it is written.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void Fork(ATL.CSimpleStringT* _Str, int _Length);

    /// <summary>
    /// Resizes the string's buffer to hold _Length chars.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void Reallocate(ATL.CSimpleStringT* _Str, int _Length);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void MakeContextCurrent(COpenGLWnd* _Wnd);

    /// <summary>
    /// Starts a timer that fires every _Elapse milliseconds. With a null _TimerFunc, timer messages
    /// go to the window. Reusing an ID on the same window replaces that timer. Returns 0 on
    /// failure.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint SetTimer(HWND__* _Wnd, uint _IDEvent, uint _Elapse, void* _TimerFunc);
}
