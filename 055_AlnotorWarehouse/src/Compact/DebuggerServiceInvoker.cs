/*
 * Adapts an IDebuggerService to the RPC server's ITargetServer interface by dispatching calls by
 * name. TryInvokeMember maps each method name to a wrapper that unpacks positional arguments from
 * the object array by cast, calls the matching target method, and reports the outcome through out
 * parameters. The result is either true with the target's result, or false with a localized error
 * text built by GetExeptionString. Connect, the only call with out parameters, writes them back
 * into the argument array and lists their indices in OutParams.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using Alnotor.Compact;
using Alnotor.DataCollection.Xml;
using Alnotor.Parsing;
using ServerRPC;

namespace Alnotor.Warehouse.Compact
{
	public class DebuggerServiceInvoker : ITargetServer
	{
		readonly IDebuggerService target;
		public DebuggerServiceInvoker(IDebuggerService target)
		{
			this.target = target;
		}
		
		/// <summary>
		/// Fills a localized template with the call kind, member name, exception message and
		/// source; when an inner exception exists, its full ToString, stack trace included, is
		/// appended after a CRLF.
		/// </summary>
		public static string GetExeptionString( string TypeCall, string name, Exception e )
		{
			string s = string.Format( LR.Get("Error in {0} {1} {2} {3}"),TypeCall,name,e.Message,e.Source );
			
			if( e.InnerException != null )
				s += "\r\n" + e.InnerException.ToString();
			
			return s;
		}

		
		
/// <summary>
/// The target's five out values go back to the caller by overwriting argsOrig slots 0 to 4 and
/// listing those indices in OutParams.
/// </summary>
public bool Connect(object[] argsOrig, out Object result, List<int> OutParams, out string Error)
{ 
			 
			// These casts run before the try, so a short array or wrong type throws to the caller
			// instead of being reported in Error; the values read are discarded, because out
			// arguments are assigned by the target.
			var Address = (string)argsOrig[0]; 
			// Unboxing to Boolean throws NullReferenceException on a null slot and
			// InvalidCastException on any boxed type other than bool.
			var AuthorityFlag = (Boolean)argsOrig[1]; 
			var UserName = (string)argsOrig[2]; 
			var UserGM5 = (string)argsOrig[3]; 
			var LicenseKey = (string)argsOrig[4]; 
			
		try
		{
			result = target.Connect(out Address, out AuthorityFlag, out UserName, out UserGM5, out LicenseKey);
			Error = null;
			  
				argsOrig[0] = Address; 
				argsOrig[1] = AuthorityFlag; 
				argsOrig[2] = UserName; 
				argsOrig[3] = UserGM5; 
				argsOrig[4] = LicenseKey; 
				// Indices are appended without clearing OutParams, so entries already in the list
				// stay ahead of 0 to 4.
				int[] OutParamsArr = { 0,1,2,3,4 }; OutParams.AddRange(OutParamsArr);
			return true;
		}
		catch (Exception e)
		{
			// On failure argsOrig keeps its incoming values, since the write-back runs only after
			// the target returns.
			result = null;
			Error = GetExeptionString( LR.Get("method"), "Connect", e );
			return false;
		}
}

public bool Disconnect(object[] argsOrig, out Object result, List<int> OutParams, out string Error)
{ 
			  
		try
		{
			// No argument is read here, so argsOrig may be empty; Break, Stop and the step calls
			// follow the same shape.
			result = target.Disconnect();
			Error = null;
			  
			return true;
		}
		catch (Exception e)
		{
			result = null;
			Error = GetExeptionString( LR.Get("method"), "Disconnect", e );
			return false;
		}
}

public bool SetActionSessionValue(object[] argsOrig, out Object result, List<int> OutParams, out string Error)
{ 
			 
			// Both values are reference casts, so a null slot reaches the target as null instead
			// of throwing.
			var key = (string)argsOrig[0]; 
			var value = (string)argsOrig[1]; 
			
		try
		{
			result = target.SetActionSessionValue(key, value);
			Error = null;
			  
			return true;
		}
		catch (Exception e)
		{
			result = null;
			Error = GetExeptionString( LR.Get("method"), "SetActionSessionValue", e );
			return false;
		}
}

public bool GetDocument(object[] argsOrig, out Object result, List<int> OutParams, out string Error)
{ 
			 
			var Key = (string)argsOrig[0]; 
			
		try
		{
			result = target.GetDocument(Key);
			Error = null;
			  
			return true;
		}
		catch (Exception e)
		{
			result = null;
			Error = GetExeptionString( LR.Get("method"), "GetDocument", e );
			return false;
		}
}

/// <summary>
/// Reached through the last case in TryInvokeMember; as with every entry there, the name must match
/// exactly and case-sensitively.
/// </summary>
public bool UpdateDebugDocument(object[] argsOrig, out Object result, List<int> OutParams, out string Error)
{ 
			 
			var doc = (string)argsOrig[0]; 
			
		try
		{
			result = target.UpdateDebugDocument(doc);
			Error = null;
			  
			return true;
		}
		catch (Exception e)
		{
			result = null;
			Error = GetExeptionString( LR.Get("method"), "UpdateDebugDocument", e );
			return false;
		}
}

public bool Run(object[] argsOrig, out Object result, List<int> OutParams, out string Error)
{ 
			 
			// The cast needs a real string[]: an object[] holding strings fails with
			// InvalidCastException, while a null slot passes through.
			var mode = (string[])argsOrig[0]; 
			
		try
		{
			result = target.Run(mode);
			Error = null;
			  
			return true;
		}
		catch (Exception e)
		{
			result = null;
			Error = GetExeptionString( LR.Get("method"), "Run", e );
			return false;
		}
}

public bool Break(object[] argsOrig, out Object result, List<int> OutParams, out string Error)
{ 
			  
		try
		{
			result = target.Break();
			Error = null;
			  
			return true;
		}
		catch (Exception e)
		{
			result = null;
			Error = GetExeptionString( LR.Get("method"), "Break", e );
			return false;
		}
}

public bool Stop(object[] argsOrig, out Object result, List<int> OutParams, out string Error)
{ 
			  
		try
		{
			result = target.Stop();
			Error = null;
			  
			return true;
		}
		catch (Exception e)
		{
			result = null;
			Error = GetExeptionString( LR.Get("method"), "Stop", e );
			return false;
		}
}

public bool StepInto(object[] argsOrig, out Object result, List<int> OutParams, out string Error)
{ 
			  
		try
		{
			result = target.StepInto();
			Error = null;
			  
			return true;
		}
		catch (Exception e)
		{
			result = null;
			Error = GetExeptionString( LR.Get("method"), "StepInto", e );
			return false;
		}
}

public bool StepOver(object[] argsOrig, out Object result, List<int> OutParams, out string Error)
{ 
			  
		try
		{
			result = target.StepOver();
			Error = null;
			  
			return true;
		}
		catch (Exception e)
		{
			result = null;
			Error = GetExeptionString( LR.Get("method"), "StepOver", e );
			return false;
		}
}

public bool StepOut(object[] argsOrig, out Object result, List<int> OutParams, out string Error)
{ 
			  
		try
		{
			result = target.StepOut();
			Error = null;
			  
			return true;
		}
		catch (Exception e)
		{
			result = null;
			Error = GetExeptionString( LR.Get("method"), "StepOut", e );
			return false;
		}
}

public bool SetEnvironment(object[] argsOrig, out Object result, List<int> OutParams, out string Error)
{ 
			 
			// A null environment string reaches the target unchanged, since reference casts accept
			// null.
			var debugEnvironment = (String)argsOrig[0]; 
			
		try
		{
			result = target.SetEnvironment(debugEnvironment);
			Error = null;
			  
			return true;
		}
		catch (Exception e)
		{
			result = null;
			Error = GetExeptionString( LR.Get("method"), "SetEnvironment", e );
			return false;
		}
}

public bool GetEnvironment(object[] argsOrig, out Object result, List<int> OutParams, out string Error)
{ 
			  
		try
		{
			result = target.GetEnvironment();
			Error = null;
			  
			return true;
		}
		catch (Exception e)
		{
			result = null;
			Error = GetExeptionString( LR.Get("method"), "GetEnvironment", e );
			return false;
		}
}

/// <summary>
/// Argument order is index, type, caption; index must be a boxed Int32, so a boxed long such as 2L
/// fails the unboxing cast outside the try.
/// </summary>
public bool DocumentTypeAdd(object[] argsOrig, out Object result, List<int> OutParams, out string Error)
{ 
			 
			var index = (Int32)argsOrig[0]; 
			var type = (String)argsOrig[1]; 
			var caption = (String)argsOrig[2]; 
			
		try
		{
			result = target.DocumentTypeAdd(index, type, caption);
			Error = null;
			  
			return true;
		}
		catch (Exception e)
		{
			result = null;
			Error = GetExeptionString( LR.Get("method"), "DocumentTypeAdd", e );
			return false;
		}
}

public bool DocumentTypeMove(object[] argsOrig, out Object result, List<int> OutParams, out string Error)
{ 
			 
			var index = (Int32)argsOrig[0]; 
			var type = (String)argsOrig[1]; 
			
		try
		{
			result = target.DocumentTypeMove(index, type);
			Error = null;
			  
			return true;
		}
		catch (Exception e)
		{
			result = null;
			Error = GetExeptionString( LR.Get("method"), "DocumentTypeMove", e );
			return false;
		}
}

public bool DocumentTypeRemove(object[] argsOrig, out Object result, List<int> OutParams, out string Error)
{ 
			 
			// Unlike DocumentTypeAdd and DocumentTypeMove, removal reads its first argument as a
			// string rather than an int.
			var index = (string)argsOrig[0]; 
			
		try
		{
			result = target.DocumentTypeRemove(index);
			Error = null;
			  
			return true;
		}
		catch (Exception e)
		{
			result = null;
			Error = GetExeptionString( LR.Get("method"), "DocumentTypeRemove", e );
			return false;
		}
}

public bool DocumentTypeSet(object[] argsOrig, out Object result, List<int> OutParams, out string Error)
{ 
			 
			// Reads the same string-typed first argument as DocumentTypeRemove.
			var index = (String)argsOrig[0]; 
			
		try
		{
			result = target.DocumentTypeSet(index);
			Error = null;
			  
			return true;
		}
		catch (Exception e)
		{
			result = null;
			Error = GetExeptionString( LR.Get("method"), "DocumentTypeSet", e );
			return false;
		}
}

public bool ActionAdd(object[] argsOrig, out Object result, List<int> OutParams, out string Error)
{ 
			 
			// Four positional arguments: an int index, then caption, activity and operation type
			// as strings.
			var index = (int)argsOrig[0]; 
			var caption = (string)argsOrig[1]; 
			var activity = (string)argsOrig[2]; 
			var operationType = (string)argsOrig[3]; 
			
		try
		{
			result = target.ActionAdd(index, caption, activity, operationType);
			Error = null;
			  
			return true;
		}
		catch (Exception e)
		{
			result = null;
			Error = GetExeptionString( LR.Get("method"), "ActionAdd", e );
			return false;
		}
}

public bool ActionMove(object[] argsOrig, out Object result, List<int> OutParams, out string Error)
{ 
			 
			var index = (int)argsOrig[0]; 
			var caption = (string)argsOrig[1]; 
			
		try
		{
			result = target.ActionMove(index, caption);
			Error = null;
			  
			return true;
		}
		catch (Exception e)
		{
			result = null;
			Error = GetExeptionString( LR.Get("method"), "ActionMove", e );
			return false;
		}
}

public bool ActionRemove(object[] argsOrig, out Object result, List<int> OutParams, out string Error)
{ 
			 
			// ActionRemove and ActionSet take the first argument as a string, whereas ActionAdd
			// and ActionMove take it as an int.
			var index = (string)argsOrig[0]; 
			
		try
		{
			result = target.ActionRemove(index);
			Error = null;
			  
			return true;
		}
		catch (Exception e)
		{
			result = null;
			Error = GetExeptionString( LR.Get("method"), "ActionRemove", e );
			return false;
		}
}

public bool ActionSet(object[] argsOrig, out Object result, List<int> OutParams, out string Error)
{ 
			 
			var index = (string)argsOrig[0]; 
			
		try
		{
			result = target.ActionSet(index);
			Error = null;
			  
			return true;
		}
		catch (Exception e)
		{
			result = null;
			Error = GetExeptionString( LR.Get("method"), "ActionSet", e );
			return false;
		}
}

public bool OperationAdd(object[] argsOrig, out Object result, List<int> OutParams, out string Error)
{ 
			 
			// OperationAdd pairs an int index with a caption; OperationRemove and OperationSet
			// read a string index instead.
			var index = (int)argsOrig[0]; 
			var operationCaption = (string)argsOrig[1]; 
			
		try
		{
			result = target.OperationAdd(index, operationCaption);
			Error = null;
			  
			return true;
		}
		catch (Exception e)
		{
			result = null;
			Error = GetExeptionString( LR.Get("method"), "OperationAdd", e );
			return false;
		}
}

public bool OperationRemove(object[] argsOrig, out Object result, List<int> OutParams, out string Error)
{ 
			 
			var index = (string)argsOrig[0]; 
			
		try
		{
			result = target.OperationRemove(index);
			Error = null;
			  
			return true;
		}
		catch (Exception e)
		{
			result = null;
			Error = GetExeptionString( LR.Get("method"), "OperationRemove", e );
			return false;
		}
}

public bool OperationSet(object[] argsOrig, out Object result, List<int> OutParams, out string Error)
{ 
			 
			var index = (string)argsOrig[0]; 
			
		try
		{
			result = target.OperationSet(index);
			Error = null;
			  
			return true;
		}
		catch (Exception e)
		{
			result = null;
			Error = GetExeptionString( LR.Get("method"), "OperationSet", e );
			return false;
		}
}

public bool Evaluate(object[] argsOrig, out Object result, List<int> OutParams, out string Error)
{ 
			 
			var expression = (String)argsOrig[0]; 
			// frameNumber must be a boxed Int32; a null slot throws NullReferenceException before
			// the try is entered.
			var frameNumber = (Int32)argsOrig[1]; 
			
		try
		{
			result = target.Evaluate(expression, frameNumber);
			Error = null;
			  
			return true;
		}
		catch (Exception e)
		{
			result = null;
			Error = GetExeptionString( LR.Get("method"), "Evaluate", e );
			return false;
		}
}

public bool BreakpointSet(object[] argsOrig, out Object result, List<int> OutParams, out string Error)
{ 
			 
			// Breakpoint parameters arrive as one string[] at index 0, with the same
			// exact-array-type requirement as Run.
			var param = (string[])argsOrig[0]; 
			
		try
		{
			result = target.BreakpointSet(param);
			Error = null;
			  
			return true;
		}
		catch (Exception e)
		{
			result = null;
			Error = GetExeptionString( LR.Get("method"), "BreakpointSet", e );
			return false;
		}
}

public bool BreakpointRemove(object[] argsOrig, out Object result, List<int> OutParams, out string Error)
{ 
			 
			var param = (string[])argsOrig[0]; 
			
		try
		{
			result = target.BreakpointRemove(param);
			Error = null;
			  
			return true;
		}
		catch (Exception e)
		{
			result = null;
			Error = GetExeptionString( LR.Get("method"), "BreakpointRemove", e );
			return false;
		}
}

public bool GetCurrentSessionTypes(object[] argsOrig, out Object result, List<int> OutParams, out string Error)
{ 
			  
		try
		{
			result = target.GetCurrentSessionTypes();
			Error = null;
			  
			return true;
		}
		catch (Exception e)
		{
			result = null;
			Error = GetExeptionString( LR.Get("method"), "GetCurrentSessionTypes", e );
			return false;
		}
}

public bool BeginPerformanceMeasurement(object[] argsOrig, out Object result, List<int> OutParams, out string Error)
{
    // Here the cast sits inside the try, so a bad or missing argument comes back as false with
    // Error set rather than as an exception.
    try
    {
        var Address = (string)argsOrig[0];
				
        result = target.BeginPerformanceMeasurement(Address);
        Error = null;

        return true;
    }
    catch (Exception e)
    {
        result = null;
        Error = GetExeptionString(LR.Get("method"), "BeginPerformanceMeasurement", e);
        return false;
    }
}

public bool EndPerformanceMeasurement(object[] argsOrig, out Object result, List<int> OutParams, out string Error)
{


    try
    {
        result = target.EndPerformanceMeasurement();
        Error = null;

        return true;
    }
    catch (Exception e)
    {
        result = null;
        Error = GetExeptionString(LR.Get("method"), "EndPerformanceMeasurement", e);
        return false;
    }
}

public bool TryInvokeMember(String name, object[] argsOrig, out Object result, List<int> OutParams, out string Error)
{ 
	// Both outs are preset so the default branch can return without assigning them; false with
	// Error null means the name was unknown, while a failed call sets Error.
	result = null; Error = null;
	switch (name) 
	{
	case  "Connect" : return Connect(argsOrig, out result, OutParams, out Error); 
	case "Disconnect" : return Disconnect(argsOrig, out result, OutParams, out Error);
	case "SetActionSessionValue" : return SetActionSessionValue(argsOrig, out result, OutParams, out Error);
	case "GetDocument" : return GetDocument(argsOrig, out result, OutParams, out Error);
	case "Run" : return Run(argsOrig, out result, OutParams, out Error);
	case "Break" : return Break(argsOrig, out result, OutParams, out Error);
	case "Stop" : return Stop(argsOrig, out result, OutParams, out Error);
	case "StepInto" : return StepInto(argsOrig, out result, OutParams, out Error);
	case "StepOver" : return StepOver(argsOrig, out result, OutParams, out Error);
	case "StepOut" : return StepOut(argsOrig, out result, OutParams, out Error);
	case "SetEnvironment" : return SetEnvironment(argsOrig, out result, OutParams, out Error);
	case "GetEnvironment" : return GetEnvironment(argsOrig, out result, OutParams, out Error);
	case "DocumentTypeAdd" : return DocumentTypeAdd(argsOrig, out result, OutParams, out Error);
	case "DocumentTypeMove" : return DocumentTypeMove(argsOrig, out result, OutParams, out Error);
	case "DocumentTypeRemove" : return DocumentTypeRemove(argsOrig, out result, OutParams, out Error);
	case "DocumentTypeSet" : return DocumentTypeSet(argsOrig, out result, OutParams, out Error);
	case "ActionAdd" : return ActionAdd(argsOrig, out result, OutParams, out Error);
	case "ActionMove" : return ActionMove(argsOrig, out result, OutParams, out Error);
	case "ActionRemove" : return ActionRemove(argsOrig, out result, OutParams, out Error);
	case "ActionSet" : return ActionSet(argsOrig, out result, OutParams, out Error);
	case "OperationAdd" : return OperationAdd(argsOrig, out result, OutParams, out Error);
	case "OperationRemove" : return OperationRemove(argsOrig, out result, OutParams, out Error);
	case "OperationSet" : return OperationSet(argsOrig, out result, OutParams, out Error);
	case "Evaluate" : return Evaluate(argsOrig, out result, OutParams, out Error);
	case "BreakpointSet" : return BreakpointSet(argsOrig, out result, OutParams, out Error);
	case "BreakpointRemove" : return BreakpointRemove(argsOrig, out result, OutParams, out Error);
	case "GetCurrentSessionTypes" : return GetCurrentSessionTypes(argsOrig, out result, OutParams, out Error);
	case "BeginPerformanceMeasurement" : return BeginPerformanceMeasurement(argsOrig, out result, OutParams, out Error);
	case "EndPerformanceMeasurement" : return EndPerformanceMeasurement(argsOrig, out result, OutParams, out Error);
	case "UpdateDebugDocument": return UpdateDebugDocument(argsOrig, out result, OutParams, out Error);
	default: return false;
	}
}
	}
}
