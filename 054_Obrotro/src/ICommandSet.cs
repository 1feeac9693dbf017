using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ServiceModel;
using System;
using SoapServer;

[ServiceContractAttribute(ConfigurationName = "ICommandSet", Namespace = "http://www.obrotro.com/pvs/mapi/commandset")]
[GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public interface ICommandSet
{
    [OperationContractAttribute(Action = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/ExecuteMapiReturnNext", ReplyAction = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/ExecuteMapiReturnNextResponse")]
    MapiReturn ExecuteMapiReturnNext(out KeyValuePair<string, MapiReturn>[] records, out string message, string nextGUID);

    [OperationContractAttribute(Action = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/ExecuteAdd", ReplyAction = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/ExecuteAddResponse")]
    MapiReturn ExecuteAdd(out string resultId, string command, KeyValuePair<string, string>[] record);

    [OperationContractAttribute(Action = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/ExecuteDelete", ReplyAction = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/ExecuteDeleteResponse")]
    MapiReturn ExecuteDelete(string command, KeyValuePair<string, string>[] parameters);

    [OperationContractAttribute(Action = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/ExecuteGet", ReplyAction = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/ExecuteGetResponse")]
    MapiReturn ExecuteGet(out KeyValuePair<string, string>[][] records, string command, KeyValuePair<string, string>[] parameters, string sortField, bool ascending, string[] fields);

    [OperationContractAttribute(Action = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/ExecuteGetFirst", ReplyAction = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/ExecuteGetFirstResponse")]
    MapiReturn ExecuteGetFirst(out KeyValuePair<string, string>[][] records, out int totalCount, out string nextGUID, string command, KeyValuePair<string, string>[] parameters, string sortField, bool ascending, string[] fields);

    [OperationContractAttribute(Action = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/ExecuteGetNext", ReplyAction = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/ExecuteGetNextResponse")]
    MapiReturn ExecuteGetNext(out KeyValuePair<string, string>[][] records, string nextGUID);

    [OperationContractAttribute(Action = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/ExecuteInfo", ReplyAction = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/ExecuteInfoResponse")]
    MapiReturn ExecuteInfo(out KeyValuePair<string, string>[][] records, string command, KeyValuePair<string, string>[] parameters, string[] fields);

    [OperationContractAttribute(Action = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/ExecuteRun", ReplyAction = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/ExecuteRunResponse")]
    MapiReturn ExecuteRun(string command, KeyValuePair<string, string>[] parameters);

    [OperationContractAttribute(Action = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/ExecuteRunWithReturn", ReplyAction = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/ExecuteRunWithReturnResponse")]
    MapiReturn ExecuteRunWithReturn(out string rv, string command, KeyValuePair<string, string>[] parameters);

    [OperationContractAttribute(Action = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/ExecuteRunByteArrayInput", ReplyAction = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/ExecuteRunByteArrayInputResponse")]
    MapiReturn ExecuteRunByteArrayInput(string command, KeyValuePair<string, string>[] parameters, byte[] dataIn);

    [OperationContractAttribute(Action = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/ExecuteRunByteArrayInputFirst", ReplyAction = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/ExecuteRunByteArrayInputFirstResponse")]
    MapiReturn ExecuteRunByteArrayInputFirst(string command, KeyValuePair<string, string>[] parameters, byte[] dataIn, int totalLength, string nextGUID);

    [OperationContractAttribute(Action = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/ExecuteRunByteArrayInputNext", ReplyAction = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/ExecuteRunByteArrayInputNextResponse")]
    MapiReturn ExecuteRunByteArrayInputNext(string nextGUID, byte[] dataIn);

    [OperationContractAttribute(Action = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/ExecuteRunByteArrayOutput", ReplyAction = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/ExecuteRunByteArrayOutputResponse")]
    MapiReturn ExecuteRunByteArrayOutput(out byte[] dataOut, string command, KeyValuePair<string, string>[] parameters);

    [OperationContractAttribute(Action = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/ExecuteRunByteArrayOutputFirst", ReplyAction = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/ExecuteRunByteArrayOutputFirstResponse")]
    MapiReturn ExecuteRunByteArrayOutputFirst(out byte[] dataOut, out int totalLength, out string nextGUID, string command, KeyValuePair<string, string>[] parameters);

    [OperationContractAttribute(Action = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/ExecuteRunByteArrayOutputNext", ReplyAction = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/ExecuteRunByteArrayOutputNextResponse")]
    MapiReturn ExecuteRunByteArrayOutputNext(out byte[] dataOut, string nextGUID);

    [OperationContractAttribute(Action = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/ExecuteSet", ReplyAction = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/ExecuteSetResponse")]
    MapiReturn ExecuteSet(string command, KeyValuePair<string, string>[] parameters, KeyValuePair<string, string>[] fields);

    [OperationContractAttribute(Action = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/ExecuteSetList", ReplyAction = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/ExecuteSetListResponse")]
    MapiReturn ExecuteSetList(string command, KeyValuePair<string, string>[] parameters, KeyValuePair<string, string>[][] records);

    [OperationContractAttribute(Action = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/ExecuteMacroSet", ReplyAction = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/ExecuteMacroSetResponse")]
    MapiReturn ExecuteMacroSet(TransactionCommand[] commands);

    [OperationContractAttribute(Action = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/KeepAlive", ReplyAction = "http://www.obrotro.com/pvs/mapi/commandset/ICommandSet/KeepAliveResponse")]
    int KeepAlive(int data);
}
