/*
 * Forwards barcode-setting queries and updates across an Android Binder connection. Each method of
 * the nested Proxy packs a request into a Parcel, sends it through the remote binder with its own
 * transaction code, and unpacks one int from the reply. Every method runs the same sequence:
 * obtain two pooled parcels, write the shared interface descriptor token, optionally write one int
 * argument, call Transact synchronously, check the reply for a remote exception, read the result,
 * then recycle both parcels in a finally block. Boolean results treat any nonzero int as true, and
 * boolean arguments are sent as 1 or 0. The methods share only the remote binder and the
 * descriptor, so the proxy itself imposes no call order.
 */
namespace App.Torrador.Barcodetray
{
	public abstract partial class IBarcodeInterfaceStub : Android.OS.Binder, Android.OS.IInterface, Android.Runtime.IJavaObject, System.IDisposable, Java.Interop.IJavaPeerable, App.Torrador.Barcodetray.IBarcodeInterface
	{
		public partial class Proxy : Java.Lang.Object, App.Torrador.Barcodetray.IBarcodeInterface, Android.OS.IInterface, Android.Runtime.IJavaObject, System.IDisposable, Java.Interop.IJavaPeerable
		{
			/// <summary>
			/// Asks the remote side for a single flag and returns it. No argument follows the
			/// token, so the request parcel carries only the descriptor. A reply int of 0 yields
			/// false and any other value, such as 1 or 7, yields true.
			/// </summary>
			public bool N4313_GetEAN13CheckDigit ()
			{
                // Both parcels come from Android's shared Parcel pool rather than being allocated
                // fresh. The first carries the request and the second receives the reply, and both
                // must go back through Recycle once the call ends.
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                // The initial false exists only for definite assignment. If anything in the try
                // throws, the exception leaves the method after the finally runs, so this default
                // is never returned on failure.
                bool result = false;
				try
				{
					// The descriptor token must be the first thing in the request. A receiver
					// following the standard Binder convention verifies it against its own
					// descriptor before reading anything else.
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					// Flags of 0 make this an ordinary two-way call. Transact blocks the calling
					// thread until the remote side has filled the second parcel, which matters if
					// these methods run on a UI thread.
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN13CheckDigit, localParcel1, localParcel2, 0);
					// By Binder convention the reply begins with an exception header, so this must
					// run before ReadInt. If the remote side reported an exception it is rethrown
					// here; skipping this step would make ReadInt consume the header instead of
					// the value.
					localParcel2.ReadException();
					// The value is read inside the try because a parcel must not be used once it
					// has been recycled below. Worked example: a reply of 1 gives true and a reply
					// of 0 gives false.
					result = (localParcel2.ReadInt()!=0);
				}
				finally
				{
					// Runs both on success and when Transact or ReadException throws, so neither
					// pooled parcel is left unreturned. Neither parcel may be touched after this
					// point.
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			/// <summary>
			/// Same flag-query pattern as the check-digit getter, differing only in the transaction
			/// code. The order token, Transact, ReadException, ReadInt has to stay as it is when
			/// editing any of these methods.
			/// </summary>
			public bool N4313_GetEAN13_2CheckAddenda ()
			{
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                bool result = false;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					// Only the transaction code tells the remote side which setting to report,
					// since the request holds nothing but the token.
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN13_2CheckAddenda, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt()!=0);
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			/// <summary>
			/// Another flag read. The reply is one int collapsed to a bool, so a remote value such
			/// as 2 becomes true and its exact number is lost.
			/// </summary>
			public bool N4313_GetEAN13_5CheckAddenda ()
			{
			    Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
			    bool result = false;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN13_5CheckAddenda, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					// The nonzero test means only an exact 0 from the remote side reads as false.
					result = (localParcel2.ReadInt()!=0);
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}	
			
			/// <summary>
			/// Flag query with no argument. A caller sees either the decoded remote value or an
			/// exception, never a silent default false.
			/// </summary>
			public bool N4313_GetEAN13AddendaRequired ()
			{
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                bool result = false;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN13AddendaRequired, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt()!=0);
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;				
			}
			
			/// <summary>
			/// Uses the same request layout: token only, then a two-way Transact whose reply is
			/// decoded as nonzero meaning true.
			/// </summary>
			public bool N4313_GetEAN13BeginningWith2AddendaRequired ()
			{
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN13BeginningWith2AddendaRequired, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt() !=0);
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			/// <summary>
			/// Prefix-specific flag query. The method name selects nothing by itself; only the
			/// transaction constant passed to Transact decides which value comes back.
			/// </summary>
			public bool N4313_GetEAN13BeginningWith290AddendaRequired ()
			{
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
				Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN13BeginningWith290AddendaRequired, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt()!=0);
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;				
			}
			
			/// <summary>
			/// Unlike the neighbouring prefix queries, this one returns the reply int unchanged
			/// instead of collapsing it to a bool, so values such as 0, 1 or 2 reach the caller
			/// exactly as sent.
			/// </summary>
			public int	 N4313_GetEAN13BeginningWith378_379AddendaRequired ()
			{
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                int result = 0;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN13BeginningWith378_379AddendaRequired, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					// There is no comparison with zero here. The raw int, including any negative
					// value, is passed straight through.
					result = (localParcel2.ReadInt());
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			/// <summary>
			/// Int-returning like the 378/379 query. Its default 0 is not a fallback, because
			/// failures throw instead of returning.
			/// </summary>
			public int  N4313_GetEAN13BeginningWith414_419AddendaRequired ()
			{
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                int result = 0;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN13BeginningWith414_419AddendaRequired, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					// The reply is read as a single int after the exception header, with no range
					// check on what the remote side sent.
					result = (localParcel2.ReadInt());
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			/// <summary>
			/// Third int-valued prefix query, with the same layout: an exception header followed by
			/// one int.
			/// </summary>
			public int  N4313_GetEAN13BeginningWith434_439AddendaRequired ()
			{
			    Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
			    int result = 0;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN13BeginningWith434_439AddendaRequired, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					// A reply of 3 is returned as 3, and a reply of -1 is returned as -1.
					result = (localParcel2.ReadInt());
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			/// <summary>
			/// Prefix flag query decoded as a bool: a reply of 0 gives false and a reply of 1 gives
			/// true.
			/// </summary>
			public bool N4313_GetEAN13BeginningWith977AddendaRequired ()
			{
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                bool result = false;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN13BeginningWith977AddendaRequired, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt()!=0);
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			/// <summary>
			/// Same bool decoding as the 977 query; only the transaction constant differs.
			/// </summary>
			public bool N4313_GetEAN13BeginningWith978AddendaRequired ()
			{
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                bool result = false;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN13BeginningWith978AddendaRequired, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt() != 0);
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}

			/// <summary>
			/// Completes the run of three-digit prefix flags, each of which sends only the token
			/// and reads back one int.
			/// </summary>
			public bool N4313_GetEAN13BeginningWith979AddendaRequired ()
			{
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                bool result = false;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN13BeginningWith979AddendaRequired, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt() !=0);
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}


			/// <summary>
			/// Returns the separator setting as a flag. The reply int is compared with 0, so only
			/// an exact 0 reads as false.
			/// </summary>
			public bool N4313_GetEAN13AddendaSeparator ()
			{
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                bool result = false;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN13AddendaSeparator, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt()!=0);
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			/// <summary>
			/// Returns the redundancy value as a raw int with no range check. Whatever the remote
			/// side writes, for example 3, is returned as 3.
			/// </summary>
			public int  N4313_GetEAN13Redundancy ()
			{
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                int result = 0;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN13Redundancy, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt());
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			/// <summary>
			/// Flag query for the ISBN translate setting, decoded by the nonzero test.
			/// </summary>
			public bool N4313_GetEAN13ISBNTranslate ()
			{
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                bool result = false;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN13ISBNTranslate, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt()!=0);
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			/// <summary>
			/// Bool flag read by the same token-only request. Both parcels are recycled in the
			/// finally whether or not the call succeeds.
			/// </summary>
			public bool N4313_GetEAN13ISBNConvertTo13Digit ()
			{
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                bool result = false;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN13ISBNConvertTo13Digit, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt()!=0);
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			/// <summary>
			/// ISSN counterpart of the ISBN translate query, with an identical request and
			/// decoding.
			/// </summary>
			public bool N4313_GetEAN13ISSNTranslate ()
			{
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                bool result = false;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN13ISSNTranslate, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt() !=0);
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			/// <summary>
			/// Last of the EAN-13 flag getters. A remote exception surfaces from ReadException
			/// rather than as a false result.
			/// </summary>
			public bool N4313_GetEAN13ISSNReformat ()
			{
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                bool result = false;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN13ISSNReformat, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt()!=0);
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			// 		GS1-128 Encoding
			 
			public bool N4313_SetGS1_128ApplicationIdentifierParsing (int nParsing)
			{
                // Sends one int setting and returns the decoded reply. The request holds the token
                // followed by the int in that order, because the receiver reads fields
                // sequentially; swapping the two writes would misalign both values.
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                bool result = false;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					// The argument is written without validation. Any int, including zero or
					// negatives, is passed on for the remote side to judge.
					localParcel1.WriteInt(nParsing);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetGS1_128ApplicationIdentifierParsing, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					// The remote reply becomes a bool by the same nonzero test as the getters.
					// What true signifies is decided by the remote side, not here.
					result = (localParcel2.ReadInt() !=0);
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			/// <summary>
			/// Same one-int setter layout for redundancy. For nRedundancy = 2 the request holds the
			/// token, then 2.
			/// </summary>
			public bool N4313_SetGS1_128Redundancy(int nRedundancy)
			{
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                bool result = false;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					localParcel1.WriteInt(nRedundancy);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetGS1_128Redundancy, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt()!=0);
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}

			/// <summary>
			/// Sends a minimum length. The proxy does not compare it with the maximum, so any
			/// consistency between the min and max settings is left to the remote side.
			/// </summary>
			public bool N4313_SetGS1_128MinLength(int nMinLength)
			{
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                bool result = false;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					localParcel1.WriteInt(nMinLength);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetGS1_128MinLength, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt() !=0);
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			public bool N4313_SetGS1_128MaxLength(int nMaxLength)
			{
				
                // Maximum-length counterpart of the previous setter, with an identical request
                // layout and reply decoding.
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                bool result = false;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					localParcel1.WriteInt(nMaxLength);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetGS1_128MaxLength, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt()!=0);
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			/// <summary>
			/// Reads the parsing setting back as a raw int rather than a bool, so it can report
			/// more than two values. Unlike its setter, it takes no argument.
			/// </summary>
			public int N4313_GetGS1_128ApplicationIdentifierParsing()
			{
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                int result = 0;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetGS1_128ApplicationIdentifierParsing, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt());
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			/// <summary>
			/// Returns the redundancy as the remote side sent it. A reply of 0 is returned as 0,
			/// indistinguishable here from the variable's initial value.
			/// </summary>
			public int N4313_GetGS1_128Redundancy()
			{
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                int result = 0;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetGS1_128Redundancy, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt());
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			/// <summary>
			/// Minimum-length getter; the request carries only the token, and the single reply int
			/// is returned unchanged.
			/// </summary>
			public int N4313_GetGS1_128MinLength()
			{
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                int result = 0;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetGS1_128MinLength, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt());
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}

			/// <summary>
			/// Maximum-length getter, paired by name with the max-length setter above. Like every
			/// method here, it blocks until the reply arrives.
			/// </summary>
			public int N4313_GetGS1_128MaxLength()
			{
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                int result = 0;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetGS1_128MaxLength, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt());
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			// 		GS1 Databar Extended Encoding
			
			public bool N4313_SetGS1DatabarExpandedRedundancy (int nRedundancy)
			{
                // The Databar Expanded setters mirror the GS1-128 ones: token, one int, a
                // synchronous Transact, an exception check, and the reply decoded as a bool by the
                // nonzero test.
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                bool result = false;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					// The int follows the token directly. For nRedundancy = 1 the request is the
					// token, then 1.
					localParcel1.WriteInt(nRedundancy);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetGS1DatabarExpandedRedundancy, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt()!=0);
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			public bool N4313_SetGS1_DatabarExpandedMinLength (int nMinLength)
			{
				
                // The minimum length is sent as given, with no check against the expanded maximum.
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                bool result = false;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					localParcel1.WriteInt(nMinLength);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetGS1_DatabarExpandedMinLength, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt()!=0);
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			public bool N4313_SetGS1_DatabarExpandedMaxLength (int nMaxLength)
			{
                // Maximum-length setter. A nonzero reply such as 1 returns true and a reply of 0
                // returns false.
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                bool result = false;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					localParcel1.WriteInt(nMaxLength);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetGS1_DatabarExpandedMaxLength, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt() !=0);
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			public int  N4313_GetGS1_DatabarExpandedRedundancy ()
			{
                // Reads the expanded redundancy back as a raw int, with no bool conversion.
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                int result = 0;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetGS1_DatabarExpandedRedundancy, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt());
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			public int  N4313_GetGS1_DatabarExpandedMinLength ()
			{
                // Minimum-length getter. The value is read before the finally, since a recycled
                // parcel must not be read.
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                int result =0;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetGS1_DatabarExpandedMinLength, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt());
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			public int  N4313_GetGS1_DatabarExpandedMaxLength ()
			{
				// Maximum-length getter with the same reply layout: an exception header, then one
				// int returned unchanged.
				Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
				Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
				int result = 0;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetGS1_DatabarExpandedMaxLength, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt());
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			// 
			// 			GS1 Databar Limited
			
			public bool N4313_SetGS1DatabarLimitedRedundancy (int nRedundancy)
			{
                // The Databar Limited group has one setter and one getter, both for redundancy,
                // and both follow the shared one-int layout.
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                bool result = false;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					localParcel1.WriteInt(nRedundancy);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetGS1DatabarLimitedRedundancy, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					// A reply of 0 returns false. Any failure on the remote side that was written
					// as an exception throws at ReadException instead.
					result = (localParcel2.ReadInt() !=0);
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			public int N4313_GetGS1_DatabarLimitedRedundancy()
			{
                // Returns the limited redundancy as a raw int. For example, a reply of 2 is
                // returned as 2.
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                int result = 0;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetGS1_DatabarLimitedRedundancy, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt());
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			// 		GS1 Databar Omnidirectional
			
			public bool N4313_SetGS1DatabarOmnidirectionalRedundancy (int nRedundancy)
			{
                // The Omnidirectional redundancy setter has the same request shape as the Limited
                // one, with its own transaction code.
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                bool result = false;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					localParcel1.WriteInt(nRedundancy);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetGS1DatabarOmnidirectionalRedundancy, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt()!=0);
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			public int N4313_GetGS1_DatabarOmnidirectionalRedundancy()
			{
                // Reads the omnidirectional redundancy back unchanged as an int.
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                int result = 0;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetGS1_DatabarOmnidirectionalRedundancy, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt());
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			// 			Interleaved 2 of 5
			
			public bool N4313_SetInterleaved2of5FollettFormatting(bool bUse)
			{
				// This protocol has no boolean slot, so bUse travels as an int.
				Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
				Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
				bool result = false;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					// true is written as 1 and false as 0. The matching getter decodes its reply
					// with a nonzero test, so it accepts any nonzero value as true.
					localParcel1.WriteInt(bUse ? 1:0);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetInterleaved2of5FollettFormatting, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt() !=0);
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			public bool N4313_SetInterleaved2of5NULLCharacters (bool bUse)
			{
                // Second boolean-argument setter, encoded the same way: for bUse = false the
                // request is the token followed by 0.
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                bool result = false;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					localParcel1.WriteInt(bUse ? 1:0);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetInterleaved2of5NULLCharacters, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result =(localParcel2.ReadInt() !=0);
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			/// <summary>
			/// The check-digit setting is sent as an int rather than a bool, so it can carry more
			/// than on or off; its getter likewise returns the raw int.
			/// </summary>
			public bool N4313_SetInterleaved2of5CheckDigit (int nCheckDigit)
			{
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                bool result = false;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					localParcel1.WriteInt(nCheckDigit);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetInterleaved2of5CheckDigit, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt() !=0);
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			public bool N4313_SetInterleaved2of5Redundancy (int nRedundancy)
			{
                // Redundancy setter for this symbology; the argument is forwarded unvalidated.
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                bool result = false;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					localParcel1.WriteInt(nRedundancy);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetInterleaved2of5Redundancy, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt() !=0);
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			public bool N4313_SetInterleaved2of5MinLength (int nMinLength)
			{
                // Minimum-length setter. Nothing in the proxy keeps it at or below the value sent
                // through the max-length setter.
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                bool result = false;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					localParcel1.WriteInt(nMinLength);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetInterleaved2of5MinLength, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt()!=0);
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			public bool N4313_SetInterleaved2of5MaxLength (int nMaxLength)
			{
                // Maximum-length setter, sharing the min-length setter's layout and reply
                // decoding.
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                bool result = false;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					localParcel1.WriteInt(nMaxLength);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetInterleaved2of5MaxLength, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt()!=0);
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			public bool N4313_GetInterleaved2of5FollettFormatting()
			{
                // Reads the flag that the boolean setter sends as 1 or 0, turning the reply int
                // back into a bool with the nonzero test.
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                bool result = false;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetInterleaved2of5FollettFormatting, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt()!=0);
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			public bool N4313_GetInterleaved2of5NULLCharacters()
			{
                // Mirrors the NULL-characters setter. A reply of 0 gives false and anything else
                // gives true.
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                bool result = false;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetInterleaved2of5NULLCharacters, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt()!=0);
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			public int N4313_GetInterleaved2of5CheckDigit()
			{
                // Returns the check-digit setting as a raw int, matching its int-valued setter
                // rather than being reduced to a bool.
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                int result = 0;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetInterleaved2of5CheckDigit, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt());
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			public int N4313_GetInterleaved2of5Redundancy()
			{
                // Redundancy getter; the reply int is returned without change or range checking.
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                int result = 0;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetInterleaved2of5Redundancy, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt());
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
			public int N4313_GetInterleaved2of5MinLength()
			{
                // Minimum-length getter, following the same token-only request and one-int reply
                // as every other getter here.
                Android.OS.Parcel localParcel1 = Android.OS.Parcel.Obtain();
                Android.OS.Parcel localParcel2 = Android.OS.Parcel.Obtain();
                int result =0;
				try
				{
					localParcel1.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetInterleaved2of5MinLength, localParcel1, localParcel2, 0);
					localParcel2.ReadException();
					result = (localParcel2.ReadInt());
				}
				finally
				{
					localParcel2.Recycle();
					localParcel1.Recycle();
				}
				return result;
			}
			
		}
	}
}
