' CDFSCRIPT_VER=1.0
' CDFSCRIPT_DEFAULT_LANG=EN
' CDFSCRIPT_NAME_EN=Operating system
' CDFSCRIPT_DESCRIPTION_EN=Writes the server's operating system, its version and service pack to the log.
' CDFSCRIPT_ERROR1_EN=The server's operating system could not be read.
' Arguments: the server's name, then the log file to write.
Option Explicit
Dim server, logFile, os, log
server = WScript.Arguments(0)
logFile = WScript.Arguments(1)
On Error Resume Next
Set log = CreateObject("Scripting.FileSystemObject").CreateTextFile(logFile, True)
For Each os In GetObject("winmgmts:\\" & server & "\root\cimv2").ExecQuery("SELECT Caption, Version, CSDVersion FROM Win32_OperatingSystem")
    log.WriteLine os.Caption & " " & os.Version & " " & os.CSDVersion
Next
If Err.Number <> 0 Then WScript.Quit 1
log.Close
