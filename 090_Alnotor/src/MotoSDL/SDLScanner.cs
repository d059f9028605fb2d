/*
 * Wraps a scan engine reached through SDL_DRV: it lists handles, connects, switches scan modes,
 * starts and stops sessions, reads and writes numeric parameters, and relays driver callbacks to
 * three public events. Claim connects, subscribes to SDL_DRV's image-ready and general events, and
 * pins two static buffers the driver writes into. Release disconnects, unloads the driver and
 * frees them. Callbacks copy image or decode bytes out of those buffers and raise events. Driver
 * calls serialize on one static lock, and results land in the static fResult, so every instance
 * shares this state.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;

namespace MotoSDL
{
	/// <summary>
	/// Instances come only from ScannerCollection's enumerator, since the constructor is private; a
	/// new instance is valid but unattached, so parameter, mode and trigger members throw
	/// ScannerInvalidException until Claim succeeds.
	/// </summary>
	public class SDLScanner: IDisposable
	{
		/// <summary>
		/// Raised from OnEventDecodeComplete with a DecodeData over the static decodeBuffer; the
		/// accessors are synchronized on the instance so concurrent subscribe and unsubscribe calls
		/// are serialized.
		/// </summary>
		public event EventHandler Decoded
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				_evDecoded += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				_evDecoded -= value;
			}
		}
		/// <summary>
		/// Raised from the image-ready callback with the object ImageDataFactory builds from
		/// dllBuffer and the frame length.
		/// </summary>
		public event EventHandler HaveImage
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				_evHaveImage += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				_evHaveImage -= value;
			}
		}
		/// <summary>
		/// Raised with EventArgs.Empty for internal error, fatal error, scan-mode change and
		/// motion; handlers must inspect state such as curMode themselves, since the arguments
		/// carry no detail.
		/// </summary>
		public event EventHandler HaveEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				_evHaveEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				_evHaveEvent -= value;
			}
		}
		/// <summary>
		/// Each read returns a new collection; enumerating it queries the driver again and builds
		/// fresh SDLScanner objects, so two enumerations give distinct instances for the same
		/// handle.
		/// </summary>
		public static ScannerCollection AttachedScanners
		{
			get
			{
				return new ScannerCollection();
			}
		}

		/// <summary>
		/// Holds SDL_MODE_MAX until Claim, a mode switch, Trigger or a scan-mode-changed event
		/// reads the mode back from the driver.
		/// </summary>
		public SDL_DRV.SDL_MODE curMode = SDL_DRV.SDL_MODE.SDL_MODE_MAX;
		/// <summary>
		/// True once SetDecodeBuffer succeeded; EndSession clears it, so the next decode session
		/// registers decodeBuffer again.
		/// </summary>
		public bool fDecodeSetup = false;
		/// <summary>
		/// EndSession calls StopSession only while this is true; in the motion path it can be set
		/// without StartSession having been called.
		/// </summary>
		public bool fInSession = false;
		/// <summary>
		/// Set to 1 when a non-trigger decode session finds parameter 138 equal to 7; EndSession
		/// puts it back to 0.
		/// </summary>
		public int iHandsFree = 0;
		/// <summary>
		/// Actual frame length reported by ReadImage, used as the copy count and passed to the
		/// image event.
		/// </summary>
		public int imageBytes = 0;
		private EventHandler _evDecoded = null;
		private EventHandler _evHaveImage = null;
		private EventHandler _evHaveEvent = null;
		/// <summary>
		/// Failed ReadDecodeData attempts since the last StartDecodeSession; it bounds the retry in
		/// OnEventDecodeComplete.
		/// </summary>
		private int _nTryReadDecodeDataCount = 0;
		
		/// <summary>
		/// The id is the enumeration index plus one, so the first handle becomes "Scanner1"; the
		/// handle stored here is replaced by hScanners[0] in Claim.
		/// </summary>
		private SDLScanner(IntPtr handle, int id)
		{
			this.name = "Scanner" + id.ToString();
			this.handle = handle;
			this.isAttached = false;
			this.isValid = true;
			this.fPreview = false;
		}

        public override string ToString()
		{
			return name;
		}


		public bool IsAttached
		{
			get { return isAttached; }
			
		}

		public bool IsValid
		{
			get { return isValid; }
			
		}

		/// <summary>
		/// Trigger sets this from parameter 324 in snapshot mode; while true, image callbacks
		/// re-register the buffer as in video mode, and PreviewClose clears it.
		/// </summary>
		public bool PreviewMode
		{
			get { return fPreview; }
			set { fPreview = value; }
		}

		/// <summary>
		/// Runs on SDL_DRV's image-ready event: ReadImage fills a descriptor with the frame pointer
		/// and length, the bytes are copied into dllBuffer, HaveImage is raised, and then, under
		/// the lock, video or preview re-registers the buffer for the next frame while snapshot
		/// ends the session.
		/// </summary>
		private void SDL_DRV_ImageReady(object Sender, EventArgs e)
		{
			SDL_DRV.SDL_ImageDescriptor_s imageDesc = new SDL_DRV.SDL_ImageDescriptor_s();

			if( writeFlag )
				Console.WriteLine( "In SDL_DRV_ImageReady." );

			if( SDL_DRV.ReadImage( handle, ref imageDesc ) )
			{
				this.imageBytes = (int) imageDesc.udwActLength;

				IntPtr pBuf_Managed = new IntPtr();

				pBuf_Managed = imageDesc.pFrame;

				if( writeFlag )
					Console.WriteLine( "In Image Callback..." );

				// Copies imageBytes from the frame pointer into dllBuffer; a length above
				// dllBuffer.Length makes Marshal.Copy throw.
				System.Runtime.InteropServices.Marshal.Copy( pBuf_Managed, dllBuffer, 0, imageBytes );
			

				if( _evHaveImage != null )
				{
					if( writeFlag )
						Console.WriteLine( "In onScannerMsg (Image)..." );

					// Handlers run synchronously on the callback thread, before the block below
					// clears dllBuffer for the next frame.
					_evHaveImage( this, ImageDataFactory.CreateImageData( dllBuffer, imageBytes ) );

					if( writeFlag )
						Console.WriteLine( "Leaving onScannerMsg (Image)..." );
				}

				lock( dllLock )
				{
					// always reset image buffer on image ready event
					if( curMode == SDL_DRV.SDL_MODE.SDL_MODE_VIDEO ||
						fPreview == true )
					{
						// Clears the pinned buffer and hands its address and full capacity back to
						// SetImageBuffer, the same arming sequence Trigger uses for the first
						// frame.
						SDL_DRV.SDL_IO_SetBuffer_s buf = new SDL_DRV.SDL_IO_SetBuffer_s();

						Array.Clear( dllBuffer, 0, dllBuffer.Length );
						buf.Scanner = handle;
						buf.pBuf = pinBuf.AddrOfPinnedObject();
						buf.udwMaxLength = (uint) dllBuffer.Length;

						fResult = SDL_DRV.SetImageBuffer( buf );	
						if( writeFlag )
							Console.WriteLine( "onScannerMsg: SDL_SetImageBuffer->Status=\t{0,2}", fResult );
					}
					else if( curMode == SDL_DRV.SDL_MODE.SDL_MODE_SNAPSHOT )
					{
						// A snapshot yields one frame per session. EndSession takes dllLock again,
						// which the same thread may do because Monitor locks are reentrant.
						EndSession();
						fInSession = false;
					}
				}
			}
			else
			{
			    // No image event is raised here, but video and preview still re-register the
			    // buffer so frames keep arriving; a snapshot session is left running.
			    if (writeFlag)
                    Console.WriteLine("Image_Callback: SDL_DRV.ReadImage failed!");


                // reset image buffer on read failure too
				lock( dllLock )
				{
					if( curMode == SDL_DRV.SDL_MODE.SDL_MODE_VIDEO ||
						fPreview == true )
					{
						SDL_DRV.SDL_IO_SetBuffer_s buf = new SDL_DRV.SDL_IO_SetBuffer_s();

						Array.Clear( dllBuffer, 0, dllBuffer.Length );
						buf.Scanner = handle;
						buf.pBuf = pinBuf.AddrOfPinnedObject();
						buf.udwMaxLength = (uint) dllBuffer.Length;

						fResult = SDL_DRV.SetImageBuffer( buf );	
						if( writeFlag )
							Console.WriteLine( "onScannerMsg: SDL_SetImageBuffer->Status=\t{0,2}", fResult );
					}
				}
			}

		}

		/// <summary>
		/// Sends the given mask to the driver and returns its result; callers pass exactly the bits
		/// they just read.
		/// </summary>
		private bool ClearEventFlags(uint dwEvents)
		{
			SDL_DRV.SDL_IO_ClearEventFlags_s io = new SDL_DRV.SDL_IO_ClearEventFlags_s();

			io.Scanner = handle;
			io.ClearMask = dwEvents;

			return SDL_DRV.ClearEventFlags(io);
		}

		/// <summary>
		/// Reads the pending event bitmask, clears those bits, then tests each bit independently,
		/// so one call can handle several events in a fixed order; a mask of 192 (64 and 128) first
		/// reads decode data, then runs timeout handling.
		/// </summary>
		private void SDL_DRV_GeneralEvent(object Sender, EventArgs e)
		{
			uint dwEvents = 0;
			uint dwEventData = 0;

			if( writeFlag )
				Console.WriteLine( "Wrapper->in WAIT_OBJECT_1" );

			/* get the event flags */
			dwEvents = 0;
			// dwEvents is zeroed first, so if the read leaves it untouched the zero check below
			// returns after clearing an empty mask.
			fResult = SDL_DRV.ReadEventFlags(handle, ref dwEvents);
			if( fResult == true )
			{
				if( writeFlag )
					Console.WriteLine( "Wrapper->Event Flags=\t{0,2}", dwEvents );
			}
			else
			{
				if( writeFlag )
					Console.WriteLine( "SDL_Wrapper: Error reading event flags!" );
			}

			/* clear all bits now! */
			if( !ClearEventFlags( dwEvents ) )
			{
				if( writeFlag )
					Console.WriteLine( "SDL_DRV_GeneralEvent::ClearEventFlags failed" );
			}

			/* if no event received then ignore it */
			if( dwEvents == 0 )
				return;

			/* decode complete */
			if( ( dwEvents & 64u ) == 64u )
			{
				/* get decoded data and handle it */
				OnEventDecodeComplete();
			}
			/* multiscans complete */
			if( ( dwEvents & 512u ) == 512u )
			{
				if( writeFlag )
					Console.WriteLine( "MULTISCAN" );
			}
			/* scanner reset */
			if( ( dwEvents & 256u ) == 256u )
			{
				/* setup decoder down load here */
				OnEventScannerReset();
			}
			/* decode timeout */
			if( ( dwEvents & 128u ) == 128u )
			{
				// In snapshot mode this ends the session so the next trigger starts fresh.
				OnEventDecodeTimeout();
			}
			/* internal error */
			if( ( dwEvents & 4u ) == 4u )
			{
				if( writeFlag )
					Console.WriteLine( "Wrapper Thread->SDL_EVENT_INTERNAL_ERROR" );
				dwEventData = 0;
				SDL_DRV.ReadErrorCode( handle, ref dwEventData );

                if (_evHaveEvent != null)
                    _evHaveEvent(this, EventArgs.Empty);	//fire event for user to recover and/or reset scanmode
			}
			/* fatal error */
			if( ( dwEvents & 8u ) == 8u )
			{
				if( writeFlag )
					Console.WriteLine( "Wrapper Thread->SDL_EVENT_FATAL_ERROR}" );

                dwEventData = 0;
                SDL_DRV.ReadErrorCode(handle, ref dwEventData);

                if (_evHaveEvent != null)
                    _evHaveEvent(this, EventArgs.Empty);	//fire event for user to recover and/or reset scanmode

			}
			/* scan mode changed */
			if( ( dwEvents & 16u ) == 16u )
			{
				if( writeFlag )
					Console.WriteLine( "Wrapper Thread->SDL_EVENT_SCAN_MODE_CHANGED" );

                dwEventData = 0;
				// Refreshing curMode here makes later callbacks, Trigger and StartDecodeSession
				// branch on the new mode.
				SDL_DRV.GetScanMode(handle, ref curMode);
				dwEventData = (uint)(int)curMode;

                if (_evHaveEvent != null)
                    _evHaveEvent(this, EventArgs.Empty);	//fire event for user to recover and/or reset scanmode
			}
			/* motion detected */
			if( ( dwEvents & 32u ) == 32u )
			{
				// With trig false, StartDecodeSession calls no StartSession; it only marks a
				// session active when parameter 138 reads 7.
				if( writeFlag )
					Console.WriteLine( "Wrapper Thread->SDL_EVENT_MOTION_DETECTED" );
				/* start a decode session */
				StartDecodeSession(false);

                if (_evHaveEvent != null)
                    _evHaveEvent(this, EventArgs.Empty);	//fire event to inform user event has occurred
			}

		}

		private bool OnEventDecodeTimeout()
		{
			/* session ended, wait for next trigger */
			if( curMode == SDL_DRV.SDL_MODE.SDL_MODE_SNAPSHOT )
				EndSession();

			/* indicate event handled OK */
			return true;
		}

        /// <summary>
        /// Reads the decode descriptor (pointer, length, status). On failure it counts the attempt
        /// and re-enters SDL_DRV_GeneralEvent once: first failure gives count 1 and a retry; if the
        /// retry fails too, count 2 returns false without recursing, and the count stays until the
        /// next StartDecodeSession.
        /// </summary>
        private bool OnEventDecodeComplete()
        {
            SDL_DRV.SDL_IO_ReadBuffer_s io = new SDL_DRV.SDL_IO_ReadBuffer_s();

            fResult = SDL_DRV.ReadDecodeData(handle, ref io);

            if (fResult == false)
            {
                if (writeFlag)
                    Console.WriteLine("OnEventDecodeComplete::ReadDecodeData FAILED");

                _nTryReadDecodeDataCount += 1;

                if (writeFlag)
                    Console.WriteLine("OnEventDecodeComplete::TryReadDecodeDataCount = {0}", _nTryReadDecodeDataCount);

                // prevent endless loop, but retry reading the data once
                if (_nTryReadDecodeDataCount < 2)
                {
                   // The re-entry rereads the flags; since the earlier bits were cleared, it
                   // reaches this method again only if the decode-complete bit is set anew.
                   SDL_DRV_GeneralEvent(this, EventArgs.Empty);
                }
                return false;
            }

            if (writeFlag)
            {
                Console.WriteLine("OnEventDecodeComplete::Decode Event=\t{0,2}", fResult);
                Console.WriteLine("OnEventDecodeComplete::DecodeCallback Length=\t{0,2}", io.udwLen);
                Console.WriteLine("OnEventDecodeComplete::DecodeCallback Status=\t{0,2}", io.udwStatus);
            }

            int length = (int)io.udwLen;

            // A zero or negative length after the cast is dropped without raising Decoded.
            if (length <= 0)
            {
                if (writeFlag)
                    Console.WriteLine("OnEventDecodeComplete::DecodeCallback ERROR ignoring bad len or null ptr");

                return false;
            }
            else
            {
                // decodeBuffer holds 4096 bytes from Claim; a longer length makes Marshal.Copy
                // throw, and handlers receive DecodeData over this shared static buffer.
                Marshal.Copy(io.pBuf, decodeBuffer, 0, (int)length);

                if (_evDecoded != null)
                    _evDecoded(this, new DecodeData(decodeBuffer, length));
            }
            return true;
        }

		/// <summary>
		/// Reads the error code and event flags again, resets the worker's general-event handle
		/// through NativeMethods.ResetEvent, then clears whatever flag bits it read; it returns
		/// true on every path.
		/// </summary>
		private bool OnEventScannerReset()
		{
			/* after reset has occurred, reload decoder fonts */
			uint dwEventData = 0;
			uint dwEvents = 0;
		
			SDL_DRV.ReadErrorCode( handle, ref dwEventData );
			SDL_DRV.ReadEventFlags( handle, ref dwEvents );

			/* clear reset event that will be signalled by driver */
			Alnotor.NativeMethods.ResetEvent(SDL_DRV.curWorker.hEventGen);

			/* if no event received then ignore it */
			if( dwEvents == 0 )
				return true;

			/* scanner reset */
			if( ( dwEvents & 256u ) == 256u )
			{		
				/* clear reset event */
				Alnotor.NativeMethods.ResetEvent(SDL_DRV.curWorker.hEventGen);
			}

			/* indicate event handled OK */
			ClearEventFlags(dwEvents);

			return true;
		}

		/// <summary>
		/// Release acts only while attached; the finalizer also calls it, so an attached scanner
		/// left undisposed disconnects and frees the static buffers when collected.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The disposing flag is not consulted; both paths run Release.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			Release();
		}

		~SDLScanner()
		{
			Dispose(false);
		}

		public string SerialNumber
		{
			get { return this.getProp(SDL_DRV.SDL_PROPERTY.SDL_PROP_SERIAL_NUM, true); }
		}

		public string ModelNumber
		{
            get { return this.getProp(SDL_DRV.SDL_PROPERTY.SDL_PROP_MODEL_NUM, true); }
		}

        /// <summary>
        /// Pins a 100-byte buffer for strings or 4 bytes for numbers, asks GetProperty under the
        /// lock, and frees the pin after it. Strings are ASCII up to the first zero byte; numbers
        /// come from BitConverter.ToInt32 on the first four bytes. Failure returns an empty string.
        /// </summary>
        public string getProp(SDL_DRV.SDL_PROPERTY propID, bool fIsStringProp)
        {
            string res = "";
            byte[] propData = new byte[fIsStringProp == true ? 100 : 4];
            SDL_DRV.SDL_IO_GetProperty_s p = new SDL_DRV.SDL_IO_GetProperty_s();
            GCHandle pinBuf;

            lock( dllLock )
			{
	            pinBuf = GCHandle.Alloc( propData, GCHandleType.Pinned );

	            p.Scanner = handle;
	            p.PropertyID = propID;
	            lpBytesReturned = (uint)propData.Length;

	            fResult = SDL_DRV.GetProperty( p, pinBuf.AddrOfPinnedObject(), ref lpBytesReturned );

	            if( fResult == true )
	            {
	                if( fIsStringProp == true )
	                    res = System.Text.Encoding.ASCII.GetString( propData, 0, Array.IndexOf<byte>( propData, 0, 0 ) );
	                else
	                    res = BitConverter.ToInt32( propData, 0 ).ToString();
	            }
        	}
            pinBuf.Free();

            return res; 
        }
				
		/// <summary>
		/// Builds a packet of the id as four little-endian bytes, the length byte, then the value's
		/// low and high bytes, and sends 5 plus the length bytes. Id 138 with value 7 and length 1
		/// gives 8A 00 00 00 01 07 and sends 6 bytes. The result is true only when the driver
		/// succeeds and GetParam reads the same value back.
		/// </summary>
		public bool SetParam(int paramNum, int paramVal)
		{
			if( !isAttached || !isValid )
			{
				throw new ScannerInvalidException();
			}

			int paramNumLength = this.GetParamLength(paramNum);
			// GetParamLength returns -1 on an id mismatch; 0 is rejected here too.
			if( paramNumLength <= 0 )	// failed to find decodeConfig parameters
			{
				if( writeFlag )
					Console.WriteLine( "SetParam: GetParmLength failed\t{0,2}", paramNumLength );
				return false;
			}

			bool fRes;
			byte[] paramBuffer = new byte[8];

			paramBuffer[0] = (byte) paramNum;
			paramBuffer[1] = (byte) (paramNum >> 8);
			paramBuffer[2] = (byte) (paramNum >> 16);
			paramBuffer[3] = (byte) (paramNum >> 24);

			paramBuffer[4] = (byte) paramNumLength;
			paramBuffer[5] = (byte) paramVal;
			paramBuffer[6] = (byte) (paramVal >> 8);
			
			SDL_DRV.SDL_IO_SetParameters_s p = new SDL_DRV.SDL_IO_SetParameters_s();
			GCHandle pinBuf;

            lock( dllLock )
			{
				pinBuf = GCHandle.Alloc( paramBuffer, GCHandleType.Pinned );

	            /* Set paramater value */ 
	            p.Scanner = handle;
	            p.pBuf = pinBuf.AddrOfPinnedObject();
				p.udwLength = (uint) (5 + paramNumLength);

	            fResult = SDL_DRV.SetParameters( p );

				if( writeFlag )
					Console.WriteLine( "SetParam: SDL_SetParameters->Status=\t{0,2}", fResult );
			}
			pinBuf.Free();


			// The readback also catches values too wide for the parameter: 300 on a one-byte
			// parameter sends 0x2C and reads back 44.
			if( fResult == false || this.GetParam(paramNum) != paramVal )
			{
				fRes = false;
			}
			else
			{
				fRes = true;
			}

			return fRes;
		}

		/// <summary>
		/// Queries one id; the response holds the echoed id in little-endian bytes 0 to 3, the
		/// length in byte 4 and the value from byte 5. Success is judged by the echoed id rather
		/// than fResult. Values fit in 16 bits, so they are never negative and -1 stays distinct.
		/// </summary>
		public int GetParam(int paramId)
		{
			if( !isAttached || !isValid )
			{
				throw new ScannerInvalidException();
			}


			int[] paramList = new int[2];
			byte[] readBuffer = new byte[8];
			SDL_DRV.SDL_IO_GetParameters_s p = new SDL_DRV.SDL_IO_GetParameters_s();
			GCHandle pinPList;
			GCHandle pinBuf;

			paramList[0] = paramId;

            lock( dllLock )
			{
				pinPList = GCHandle.Alloc( paramList, GCHandleType.Pinned );
				pinBuf = GCHandle.Alloc( readBuffer, GCHandleType.Pinned );

	            p.Scanner = handle;
	            p.pParamList = pinPList.AddrOfPinnedObject();
				p.udwListCount = 1;
				lpBytesReturned = (uint) readBuffer.Length;

	            fResult = SDL_DRV.GetParameters( p, pinBuf.AddrOfPinnedObject(), ref lpBytesReturned );

				if( writeFlag )
					Console.WriteLine( "GetParam: SDL_GetParameters->Status=\t{0,2}", fResult );
	        }

            pinPList.Free();
            pinBuf.Free();

			paramList[0] = (readBuffer[3] << 24) + (readBuffer[2] << 16) + (readBuffer[1] << 8) + readBuffer[0];

			if( paramList[0] != paramId )
			{
				if( writeFlag )
					Console.WriteLine( "GetParam: mismatch: paramId={0,2} != buf[0-3]={1,2}", paramId, paramList[0] );
				return -1;
			}
			else
			{
				int p1 = readBuffer[5];
				if( readBuffer[4] == 2 )
				{
					// With length 2, bytes 2C 01 give 0x12C, which is 300; any other length uses
					// byte 5 alone.
					p1 += readBuffer[6] << 8;
				}

				return p1;
			}
		}

		/// <summary>
		/// Asks the driver to restore default parameters; unlike the parameter methods it has no
		/// attached check.
		/// </summary>
		public bool DefaultParameters()
		{
			lock( dllLock )
			{
				fResult = SDL_DRV.SetParameterDefaults( handle );
				if( writeFlag )
					Console.WriteLine( "DefaultParameters: ret=\t{0,2}", fResult );
			}
			return fResult;
		}


		/// <summary>
		/// Sends the same query as GetParam but returns the length byte instead of the value, or -1
		/// on an id mismatch.
		/// </summary>
		public int GetParamLength(int paramId)
		{
			if( !isAttached || !isValid )
			{
				throw new ScannerInvalidException();
			}
	
			int[] paramList = new int[2];
			byte[] readBuffer = new byte[8];
			SDL_DRV.SDL_IO_GetParameters_s p = new SDL_DRV.SDL_IO_GetParameters_s();
			GCHandle pinPList;
			GCHandle pinBuf;


			paramList[0] = paramId;

            lock( dllLock )
			{
				pinPList = GCHandle.Alloc( paramList, GCHandleType.Pinned );
				pinBuf = GCHandle.Alloc( readBuffer, GCHandleType.Pinned );

	            p.Scanner = handle;
	            p.pParamList = pinPList.AddrOfPinnedObject();
				p.udwListCount = 1;
				lpBytesReturned = (uint) readBuffer.Length;

	            fResult = SDL_DRV.GetParameters( p, pinBuf.AddrOfPinnedObject(), ref lpBytesReturned );

				if( writeFlag )
					Console.WriteLine( "GetParamLength: SDL_GetParameters->Status=\t{0,2}", fResult );
			}

            pinPList.Free();
            pinBuf.Free();

			paramList[0] = (readBuffer[3] << 24) + (readBuffer[2] << 16) + (readBuffer[1] << 8) + readBuffer[0];

			if( paramList[0] != paramId )
			{
				if( writeFlag )
					Console.WriteLine( "GetParamlength: mismatch: paramId={0,2} != buf[0-3]={1,2}", paramId, paramList[0] );
				return -1;
			}
			else
			{
				return readBuffer[4];
			}
		}

		/// <summary>
		/// Sets snapshot mode, waits 500 ms, reads the mode back into curMode, then waits 500 ms
		/// more, all while holding dllLock, so other driver calls and callback re-arming wait about
		/// a second.
		/// </summary>
		public void Snapshot()
		{
			if( writeFlag )
				Console.WriteLine("Entering Snapshot Mode..." );

			if( !isAttached || !isValid )
			{
				throw new ScannerInvalidException();
			}

			lock( dllLock )
			{
                SDL_DRV.SDL_IO_SetScanMode_s p = new SDL_DRV.SDL_IO_SetScanMode_s();

				p.Scanner = handle;
				p.NewMode = SDL_DRV.SDL_MODE.SDL_MODE_SNAPSHOT;

			    fResult = SDL_DRV.SetScanMode( p );
			    if( writeFlag )
					Console.WriteLine( "Snapshot: SDL_SetScanMode->Status=\t{0,2}", fResult );


                Thread.Sleep( 0x1F4 /*500*/ );

                fResult = SDL_DRV.GetScanMode(handle, ref curMode);
			    if( writeFlag )
					Console.WriteLine( "Snapshot: SDL_GetScanMode->curMode=\t{0,2}", curMode );

                Thread.Sleep( 0x1F4 /*500*/ );
			}
		}

		/// <summary>
		/// Same sequence and one-second hold as Snapshot, for video mode.
		/// </summary>
		public void VideoMode()
		{
			if( writeFlag )
				Console.WriteLine("Entering Video Mode..." );

			if( !isAttached || !isValid )
			{
				throw new ScannerInvalidException();
			}

			lock( dllLock )
			{
	            SDL_DRV.SDL_IO_SetScanMode_s p = new SDL_DRV.SDL_IO_SetScanMode_s();

	            p.Scanner = handle;
	            p.NewMode = SDL_DRV.SDL_MODE.SDL_MODE_VIDEO;

	            fResult = SDL_DRV.SetScanMode( p );
	            if( writeFlag )
					Console.WriteLine( "VideoMode: SDL_SetScanMode->Status=\t{0,2}", fResult );


                Thread.Sleep( 0x1F4 /*500*/ );

                fResult = SDL_DRV.GetScanMode(handle, ref curMode);
	            if( writeFlag )
					Console.WriteLine( "VideoMode: SDL_GetScanMode->curMode=\t{0,2}", curMode );

                Thread.Sleep( 0x1F4 /*500*/ );
			}
		}

		/// <summary>
		/// Unlike Snapshot and VideoMode, reads the mode back immediately with no wait.
		/// </summary>
		public void DecodeMode()
        {
            if (writeFlag)
                Console.WriteLine("Entering Decode Mode...");

			if( !isAttached || !isValid )
			{
				throw new ScannerInvalidException();
			}

			lock( dllLock )
			{
                SDL_DRV.SDL_IO_SetScanMode_s p = new SDL_DRV.SDL_IO_SetScanMode_s();

				p.Scanner = handle;
				p.NewMode = SDL_DRV.SDL_MODE.SDL_MODE_DECODE;

                fResult = SDL_DRV.SetScanMode(p);
			    if( writeFlag )
					Console.WriteLine( "DecodeMode: SDL_SetScanMode->Status=\t{0,2}", fResult );

				fResult = SDL_DRV.GetScanMode(handle, ref curMode);
			    if( writeFlag )
					Console.WriteLine( "DecodeMode: SDL_GetScanMode->curMode=\t{0,2}", curMode );
			}
		}

		/// <summary>
		/// Write-only. Every assignment ends the current session first; true then starts a new one
		/// by mode: decode goes through StartDecodeSession(true), other modes arm dllBuffer and
		/// call StartSession, except snapshot with parameter 324 equal to 1, which only sets
		/// PreviewMode. False just ends the session.
		/// </summary>
		public bool Trigger
		{
			set
			{
				if( !isAttached || !isValid )
				{
					throw new ScannerInvalidException();
				}

				EndSession();	//always break off current scansession

				if( value )
				{
					lock( dllLock )
					{
						fResult = SDL_DRV.GetScanMode(handle, ref curMode);
						if( writeFlag )
							Console.WriteLine( "Trigger: SDL_GetScanMode->curMode=\t{0,2}", curMode );

						if( curMode == SDL_DRV.SDL_MODE.SDL_MODE_DECODE )
						{
							fInSession = StartDecodeSession(true);
						}
						else	//IMAGT, VIDEO, etc.
						{
							SDL_DRV.SDL_IO_SetBuffer_s buf = new SDL_DRV.SDL_IO_SetBuffer_s();

							Array.Clear( dllBuffer, 0, dllBuffer.Length );
							buf.Scanner = handle;
							buf.pBuf = pinBuf.AddrOfPinnedObject();
							buf.udwMaxLength = (uint) dllBuffer.Length;

							fResult = SDL_DRV.SetImageBuffer( buf );	
							if( writeFlag )
								Console.WriteLine( "Trigger: SDL_SetImageBuffer->Status=\t{0,2}", fResult );

							// If arming fails, no session is started and fInSession stays false
							// from EndSession.
							if( !fResult )
							{
								return;
							}

							if( curMode == SDL_DRV.SDL_MODE.SDL_MODE_SNAPSHOT )
							{
								// PreviewMode then makes image callbacks re-arm the buffer like
								// video, and PreviewClose later starts the session and clears the
								// flag.
								PreviewMode = GetParam(324) == 1;
								if( PreviewMode == true )	//not supported with scanner
								{
									return;
								}
							}

							fInSession = SDL_DRV.StartSession( handle );
						}
					}
				}
			}
		}

        /// <summary>
        /// Acts only in preview: clears PreviewMode, calls StartSession and records its result in
        /// fInSession. Because EndSession calls this first, ending a preview starts a session that
        /// EndSession then stops right away.
        /// </summary>
        public bool PreviewClose()
        {
            bool rslt = false;

            if (PreviewMode == true)
            {
                PreviewMode = false;				//we're done with preview now
                fResult = SDL_DRV.StartSession( handle );
                if( writeFlag )
					Console.WriteLine( "Trigger: SDL_StartSession->Status=\t{0,2}", fResult );
                fInSession = fResult;
                if (fInSession == true)			//reset session in scan mode now
                    rslt = true;
            }
            return rslt;
        }

		/// <summary>
		/// Resets the retry count, then works only when no session is active: switches to decode
		/// mode if needed, registers decodeBuffer once, and either calls StartSession (trigger) or,
		/// on motion, marks a session active when parameter 138 reads 7. It returns fInSession, the
		/// existing state when a session was already active.
		/// </summary>
		private bool StartDecodeSession(bool trig)
		{
		    _nTryReadDecodeDataCount = 0;

			if( !fInSession )
			{
				if( curMode != SDL_DRV.SDL_MODE.SDL_MODE_DECODE )
				{
					DecodeMode();
				}

				if( !fDecodeSetup )
				{
					//setup decoder buffer, get callback for decodes
					SDL_DRV.SDL_IO_SetBuffer_s buf = new SDL_DRV.SDL_IO_SetBuffer_s();

					Array.Clear(decodeBuffer, 0, decodeBuffer.Length);
					buf.Scanner = handle;
					buf.pBuf = pdecodeBuf.AddrOfPinnedObject();
					buf.udwMaxLength = (uint) decodeBuffer.Length;

					fDecodeSetup = SDL_DRV.SetDecodeBuffer(buf);
				}

				if( fDecodeSetup )
				{
					//start session if trigger or HD enabled
					if( trig )
					{
						fInSession = SDL_DRV.StartSession( handle );
					}
					else
					{
						int hf = GetParam( 138 );
						if( hf == 7 )
						{
							fInSession = true;
							iHandsFree = 1;
						}
					}
				}
			}

			return fInSession;
		}

		/// <summary>
		/// GetParam throws when unattached, and a -1 mismatch simply yields false.
		/// </summary>
		public bool IsHandsFree()
		{
			int hf = GetParam( 138 );
			return hf == 7;
		}

		public bool IsAutoAim()
		{
			int hf = GetParam( 138 );
			return hf == 9;
		}

		/// <summary>
		/// Under the lock, closes any preview, stops the session if one is marked active, and then
		/// resets all three session fields whatever StopSession returned.
		/// </summary>
		private void EndSession()
		{
			lock (dllLock)
			{
				PreviewClose();

				if( fInSession )
				{
					fResult = SDL_DRV.StopSession( handle );
					if( writeFlag )
						Console.WriteLine( "SDL_StopSession->Status=\t{0,2}", fResult );
				}
				fInSession = false;
				fDecodeSetup = false;
				iHandsFree = 0;
			}
		}
		
		/// <summary>
		/// Connects the first enumerated handle whatever handle the instance was built with, so
		/// hScanners must already be filled by enumerating AttachedScanners. A failed Connect gets
		/// one Disconnect and Connect retry. On success it subscribes to SDL_DRV's static events,
		/// reads the mode, and allocates and pins the static buffers, replacing any from an earlier
		/// Claim.
		/// </summary>
		public bool Claim()
		{
			//if already attached, do nothing
			if( isAttached == true )
			{
				return true;
			}
	
			//if object not valid, do nothing
			if( isValid == false)
			{
				return false;
			}

		    handle = ScannerCollection.hScanners[0];

			lock (dllLock)
			{
				fResult = SDL_DRV.Connect(handle);
				if( !fResult )
				{
					/* First disconnect from scanner */
					fResult = SDL_DRV.Disconnect( handle );
					if( fResult )
					{
						/* Try connecting after disconnect */ 
						fResult = SDL_DRV.Connect( handle );
					}
				}
				
				if( fResult == true )
				{
					// Both handlers are subscribed on static SDL_DRV events, so driver callbacks
					// reach this instance's handle and state.
					SDL_DRV.onImageReady += new EventHandler(SDL_DRV_ImageReady);			/* Register to get image ready event */
					SDL_DRV.onGeneralEvent += new EventHandler(SDL_DRV_GeneralEvent);	/* Register to get decode complete, timeout  */
					/* errors, motion detect event */
				
					fResult = SDL_DRV.GetScanMode( handle, ref curMode );

					if( writeFlag )
						Console.WriteLine( "Claim: SDL_GetScanMode->curMode=\t{0,2}", curMode );

					//setup dllBuffer 
					dllBuffer = new byte[362062];		
					/* allocate pinned buffer for implicit image read */
					pinBuf = GCHandle.Alloc( dllBuffer, GCHandleType.Pinned );

					// setup decodeBuffer
					decodeBuffer = new byte[4096];
					/* allocate pinned buffer for implicit decodedata read */
					pdecodeBuf = GCHandle.Alloc( decodeBuffer, GCHandleType.Pinned );

					isAttached = true;
				}
			}

			return this.IsAttached;	//succeed if attached, return false if not          
		}

        public void Release()
        {
            if (isAttached == true)
            {

                lock (dllLock)
                {
                    //shutdown the API
                    fResult = SDL_DRV.Disconnect(handle);
                    if (writeFlag)
                        Console.WriteLine("Release: SDL_Disconnect->Status=\t{0,2}", fResult);
                }


                // With isValid false this instance is finished: Claim returns false and checked
                // members throw, so a new instance must come from enumeration.
                this.isValid = this.isAttached = false;

                SDL_DRV.Unload();       // unload the callback.

                /* free pinned buffers */
                pinBuf.Free();
                dllBuffer = null;

                pdecodeBuf.Free();
                decodeBuffer = null;

            }
		}

		/// <summary>
		/// Static console tracing switch for every instance and the collection; on by default.
		/// </summary>
		public static bool writeFlag = true;

		/// <summary>
		/// Last driver result, shared by all instances and callbacks; each caller reads it right
		/// after its own driver call, mostly inside dllLock.
		/// </summary>
		private static bool fResult = false;
		private static uint lpBytesReturned = 0;

		/// <summary>
		/// Serializes driver calls across all instances and the collection; it is also held through
		/// the mode-switch sleeps.
		/// </summary>
		private static object dllLock = new object();					//class-wide DLL-Wrapper lock
		
		/// <summary>
		/// Its enumerator is an iterator, so the driver is queried only when MoveNext first runs;
		/// no scanners shows a message box and yields nothing.
		/// </summary>
		public class ScannerCollection: System.Collections.IEnumerable
		{

			/// <summary>
			/// Static and overwritten by each enumeration; Claim reads element 0 of whatever was
			/// filled last.
			/// </summary>
			[MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPArray, SizeConst = 10)]
			public static IntPtr[] hScanners;
			


			public System.Collections.IEnumerator GetEnumerator()
			{
				SDL_DRV.SDL_STAT status = SDL_DRV.SDL_STAT.SDL_STAT_SUCCESS;
				uint numScanners = 0;
				uint dwNumScanners = 0;

				/* get count of allocated scanners */
				lock (dllLock)
				{
					if( !SDL_DRV.GetMaxScanners( ref numScanners ) )
						numScanners = 0;

					if( SDLScanner.writeFlag )
						Console.WriteLine( "Claim: SDL_GetMaxScanners->MaxScanners=\t{0,2}", numScanners );

					// Caps the request, so a reported count of 12 allocates and asks for 10
					// handles.
					if( numScanners > 10 )
						numScanners = 10;

					if( numScanners == 0 )
						Alnotor.CompactForms.MessageBox.Show( "No scanners found", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button1 );
					else
					{
						SDLScanner.ScannerCollection.hScanners = new IntPtr[ numScanners ];

						/* get actual scanner handles */
						dwNumScanners = numScanners;
						fResult = SDL_DRV.GetScannerList( ref SDLScanner.ScannerCollection.hScanners, ref dwNumScanners );
						if( writeFlag )
							Console.WriteLine( "Claim: SDL_GetScannerList->dwResult=\t{0,2}", fResult );
						if( writeFlag )
							Console.WriteLine( "Claim: SDL_GetScannerList->hScanners[0]=\t{0,2}", SDLScanner.ScannerCollection.hScanners[0] );

						if( status != SDL_DRV.SDL_STAT.SDL_STAT_SUCCESS )
							Alnotor.CompactForms.MessageBox.Show( "No scan engine found", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button1 );
					}
				}

				// The bound is dwNumScanners as updated by GetScannerList, and stays 0 when no
				// scanners were reported.
				for (int i = 0; i < dwNumScanners; i++)
				{
					yield return new SDLScanner( SDLScanner.ScannerCollection.hScanners[i], i + 1 );
				}
			}
		}
		private String name;
		/// <summary>
		/// Handle from enumeration, replaced in Claim by hScanners[0].
		/// </summary>
		private IntPtr handle;
		private bool isAttached;
		private bool isValid;
		private bool fPreview;

		/// <summary>
		/// Pinned from Claim to Release; its address is what SetImageBuffer receives, so the driver
		/// writes frames into it directly.
		/// </summary>
		public static byte[] dllBuffer;
		public static GCHandle pinBuf;

		/// <summary>
		/// 4096 bytes pinned in Claim and registered through SetDecodeBuffer in StartDecodeSession.
		/// </summary>
		public static byte[] decodeBuffer;
		public static GCHandle pdecodeBuf;

	}
}
