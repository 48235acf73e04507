/*
 * Wraps one FreeImage bitmap handle, oDibObject, and offers loading, pixel operations, EXIF
 * metadata lookup and saving on it. Most members first check IsValid (the handle is non-zero) and
 * otherwise do nothing or return a default. Operations that produce a new bitmap pass it to
 * CreateFrom, which first calls Destroy to unload the old handle, unlock any multi-page container
 * page, and send _DESTROY. It then adopts the new handle. Most changes then call __NotifyOwner
 * with an event symbol. That call forwards the event to the owner's _OnFabPaintLib method unless
 * notifications are suspended.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;

using XSharp;
using XSharp.Internal;
using XSharp.RT;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static VOWin32APILibrary.Functions;

using FreeImageAPI;
using VOWin32APILibrary;
using VO;
using System.Runtime.InteropServices;

namespace FabPaintLib
{
	/// <summary>
	/// Owns the FreeImage handle in oDibObject. The handle is released only through Destroy, either
	/// directly or via CreateFrom and the Create methods.
	/// </summary>
	public class FabPaintLibBase : XSharp.VObject
	{ 
		/// <summary>
		/// FIBITMAP.Zero means no image, which is exactly what IsValid tests. A new handle is
		/// stored only after Destroy has unloaded the previous one.
		/// </summary>
		protected internal FreeImageAPI.FIBITMAP  oDibObject;   // FreeImage DIB object

		/// <summary>
		/// Receives event notifications through __NotifyOwner. While it is null, no notifications
		/// are sent.
		/// </summary>
		protected object oOwner;              // Raise event from ObjectID
		/// <summary>
		/// While true, __NotifyOwner sends nothing. Nothing in this class sets it.
		/// </summary>
		protected bool  lSuspendNotification;  // Suspend changenotification when cascading functions

		/// <summary>
		/// Multi-page container this page belongs to. Destroy unlocks the page once and then clears
		/// this reference so it is not unlocked twice.
		/// </summary>
		protected FabMultiPage oContainer ;   // reference to multi-page object 

		/// <summary>
		/// Selects the metadata model the EXIF members read. The value -1 (cast to the enum) means
		/// EXIF main and EXIF sub combined. The constructors start it at FIMD_NODATA.
		/// </summary>
		protected FREE_IMAGE_MDMODEL nExifModel ;   // active EXIF model
		
		/// <summary>
		/// Upper-case format key read by the AsString getter. It defaults to "BMP", and any key not
		/// recognised there also produces BMP.
		/// </summary>
		protected string cAsStringFileFormat ;   // extension when using AsString()


		#region Externals

		/// <summary>
		/// Native rotate entry that takes a pointer to the background colour. RotateDeg passes the
		/// address of a local RGB quad and hands the returned bitmap to CreateFrom.
		/// </summary>
		[DllImport("FreeImage.dll", EntryPoint = "FreeImage_Rotate")]
		public extern static FreeImageAPI.FIBITMAP FreeImage_Rotate(FreeImageAPI.FIBITMAP dib, double angle, IntPtr backgroundColor);
		#endregion 




		#region ACCESS
		/// <summary>
		/// Converts the image to and from a string holding one char per encoded file byte. This
		/// lets images travel through string-based code.
		/// </summary>
		public virtual string AsString
		{
			get
			{
				string cOut = "";
				// Starts as BMP, so an unrecognised cAsStringFileFormat also encodes as BMP.
				FreeImageAPI.FREE_IMAGE_FORMAT eType = FreeImageAPI.FREE_IMAGE_FORMAT.FIF_BMP;
				System.IO.StreamReader sr = null ;
				System.IO.MemoryStream rw = null ;
	
				if (IsValid)      // has to have valid image
				{
					// The comparisons are exact, which works because the AsStringFileFormat setter
					// upper-cases its value; for example, "jpeg" is stored as "JPEG" and maps to
					// FIF_JPEG.
					if (cAsStringFileFormat == "BMP")
						eType = FreeImageAPI.FREE_IMAGE_FORMAT.FIF_BMP;
					else
					if (cAsStringFileFormat == "ICO")
						eType = FreeImageAPI.FREE_IMAGE_FORMAT.FIF_ICO;
					else
					if (cAsStringFileFormat == "JPG")
						eType = FreeImageAPI.FREE_IMAGE_FORMAT.FIF_JPEG;
					else
					if (cAsStringFileFormat == "JPEG")
						eType = FreeImageAPI.FREE_IMAGE_FORMAT.FIF_JPEG;
					else
					if (cAsStringFileFormat == "PCX")
						eType = FreeImageAPI.FREE_IMAGE_FORMAT.FIF_PCX;
					else
					if (cAsStringFileFormat == "PNG")
						eType = FreeImageAPI.FREE_IMAGE_FORMAT.FIF_PNG;
					else
					if (cAsStringFileFormat == "TIF")
						eType = FreeImageAPI.FREE_IMAGE_FORMAT.FIF_TIFF;
					else
					if (cAsStringFileFormat == "TIFF")
						eType = FreeImageAPI.FREE_IMAGE_FORMAT.FIF_TIFF;
					else
					if (cAsStringFileFormat == "GIF")
						eType = FreeImageAPI.FREE_IMAGE_FORMAT.FIF_GIF;
					else
					if (cAsStringFileFormat == "J2K")
						eType = FreeImageAPI.FREE_IMAGE_FORMAT.FIF_J2K ;
					else
					if (cAsStringFileFormat == "JP2")
						eType = FreeImageAPI.FREE_IMAGE_FORMAT.FIF_J2K ;

	                // The image is encoded into memory, and the stream is rewound so the reader
	                // starts at the first byte rather than at the end.
	                rw = new System.IO.MemoryStream();
	                FreeImageAPI.FreeImage.SaveToStream(oDibObject, rw, eType);
	                rw.Position = 0;
	                // Code page 28591 (ISO-8859-1) maps each byte 0–255 to the char with the same
	                // value, so no byte is lost or merged.
	                sr = new System.IO.StreamReader(rw, System.Text.Encoding.GetEncoding(28591));
	                cOut = sr.ReadToEnd();

					}		
 				// Returns an empty string when there is no image.
 				return cOut;
			}
			
			// Turns each char back into one byte with the same code page and loads the bytes.
			// Loading replaces the current image and sends _CREATEFROMFILE, because it goes
			// through CreateFromStream.
			set 
			{
				string cIn = value;
				System.IO.MemoryStream memoryStream = null;
				System.IO.StreamWriter wr = null ;


            	memoryStream = new System.IO.MemoryStream(); 
	            wr = new System.IO.StreamWriter(memoryStream, System.Text.Encoding.GetEncoding(28591)) ;
	            wr.Write(cIn);
	            // Flush pushes the buffered chars into the memory stream; without it the stream
	            // could be empty when it is read.
	            wr.Flush() ;
	            memoryStream.Position = 0;
	            CreateFromStream(memoryStream);
			}
		}


		public virtual string AsStringFileFormat
		{
			get
			{
				return cAsStringFileFormat ;
			}
			set
			{
				string cIn = value;
				// Upper-casing here keeps the exact comparisons in the AsString getter matching.
				cAsStringFileFormat = Upper(cIn) ;
			}
		}


		/// <summary>
		/// Raw pointer to pixel data owned by FreeImage, or null when there is no image. It is no
		/// longer usable once the handle is unloaded by Destroy or by any operation that replaces
		/// the image.
		/// </summary>
		public virtual unsafe void* BitmapBits
		{
			get
			{
				void* iPtr = null;

				if (IsValid)      // has to have valid image
					iPtr = FreeImageAPI.FreeImage.GetBits(oDibObject).ToPointer()  ;		
			
				return iPtr;
			}
		}


		/// <summary>
		/// Reads the bit depth from the bitmap info header, giving 0 when there is no image.
		/// </summary>
		public virtual UInt16 BitPerPixel
		{
			get
			{
				FreeImageAPI.BITMAPINFOHEADER pHeader = new FreeImageAPI.BITMAPINFOHEADER() ;
				UInt16 wBitCount = 0 ;

				if (IsValid)      // has to have valid image
				{
					pHeader = FreeImageAPI.FreeImage.GetInfoHeaderEx(oDibObject) ;
					wBitCount = pHeader.biBitCount ;
				}
				
				return wBitCount;
			}
		}


		/// <summary>
		/// Plain storage; setting -1 switches the EXIF members to the combined main-plus-sub view.
		/// </summary>
		public virtual FREE_IMAGE_MDMODEL EXIFModel
		{
			get
			{
				return nExifModel ;
			}

			set
			{
				FREE_IMAGE_MDMODEL pModel = value ;

				nExifModel = pModel ;
			}
		}

		/// <summary>
		/// In combined mode (-1) the counts of both models are added; for example, 12 main tags and
		/// 30 sub tags give 42. Any other model returns its own count. Without an image the result
		/// is 0.
		/// </summary>
		public virtual int EXIFTagCount
		{
			get
			{
				uint nStart = 0 ;
				
				if (IsValid)      // has to have valid image
				{
					// -1 is combination of EXIF MAIN and SUB
					if ((int) EXIFModel == -1)
					{
						nStart = FreeImageAPI.FreeImage.GetMetadataCount(FreeImageAPI.FREE_IMAGE_MDMODEL.FIMD_EXIF_MAIN, oDibObject)  ;		
						nStart += FreeImageAPI.FreeImage.GetMetadataCount(FreeImageAPI.FREE_IMAGE_MDMODEL.FIMD_EXIF_EXIF, oDibObject)  ;		
						}
					else
						nStart = FreeImageAPI.FreeImage.GetMetadataCount(EXIFModel, oDibObject)  ;		
					}

 				return (int) nStart ;

			}
		}

		public virtual bool HasBackgroundColor
		{
			get
			{
				bool lOut = false;
				if (IsValid)      // has to have valid image
					lOut = FreeImageAPI.FreeImage.HasBackgroundColor(oDibObject) ;		
			
				return lOut;
			}
		}
	

		/// <summary>
		/// Height in pixels, or 0 when there is no image.
		/// </summary>
		public virtual UInt32 Height
		{
			get
			{
				uint nOut = 0 ;
				if (IsValid)      // has to have valid image
					nOut = FreeImageAPI.FreeImage.GetHeight(oDibObject)  ;		
			
				return nOut;
			}
		}
	

		/// <summary>
		/// Builds a System.Drawing image from the current handle through FreeImage's conversion.
		/// </summary>
		public virtual System.Drawing.Image Image
		{
			get
			{
				return FreeImageAPI.FreeImage.GetBitmap(oDibObject);
			}
		}

		/// <summary>
		/// Pointer into FreeImage's BITMAPINFO for this handle, viewed as the Win32 struct. It is
		/// null when there is no image and lives only as long as the handle.
		/// </summary>
		public virtual unsafe _WINBITMAPINFO* Info
		{
			get
			{
				_WINBITMAPINFO* oOut = null ;
				if (IsValid)
					oOut = (_WINBITMAPINFO*) FreeImageAPI.FreeImage.GetInfo(oDibObject).ToPointer();		
			
				return oOut;
			}
		}


		/// <summary>
		/// Same as Info but points only at the header part; it is null without an image.
		/// </summary>
		public virtual unsafe _WINBITMAPINFOHEADER* InfoHeader
		{
			get
			{
				_WINBITMAPINFOHEADER* oOut = null ;
				if (IsValid)      // has to have valid image
					oOut = (_WINBITMAPINFOHEADER*) FreeImageAPI.FreeImage.GetInfoHeader(oDibObject).ToPointer();		
			
				return oOut;
			}
		}

		/// <summary>
		/// Write-only; changes the target of later notifications.
		/// </summary>
		internal virtual object Owner
		{
			set
			{
				object oObj = value ;
				oOwner = oObj ;
				}
		}



		
		/// <summary>
		/// Reads or sets FreeImage's transparency flag; without an image it reads false and the
		/// setter is ignored.
		/// </summary>
		public virtual bool IsTransparent
		{
			get
			{
				bool lOut = false;
				
				if (IsValid)      // has to have valid image
					lOut = FreeImageAPI.FreeImage.IsTransparent(oDibObject) ; 
				
				return lOut ;
			}

			set
			{				
				bool lIn = value ;
				
				if (IsValid)      // has to have valid image
					FreeImageAPI.FreeImage.SetTransparent(oDibObject, lIn) ; 
				return ;
			}

		}


		/// <summary>
		/// The single validity test used across the class: the handle is non-zero.
		/// </summary>
		public virtual bool IsValid
		{
			get
			{
				return (oDibObject != FreeImageAPI.FIBITMAP.Zero) ;
			}
		}



		/// <summary>
		/// Width in pixels, or 0 when there is no image.
		/// </summary>
		public virtual UInt32 Width
		{
			get
			{
				uint nOut = 0 ;
				if (IsValid)      // has to have valid image
					nOut = FreeImageAPI.FreeImage.GetWidth(oDibObject)  ;		
			
				return nOut;
			}
		}


		/// <summary>
		/// Returns the handle itself without giving up ownership; it is still unloaded by this
		/// object's Destroy.
		/// </summary>
		internal virtual FreeImageAPI.FIBITMAP GetDib()
		{
			return oDibObject;
		}


		/// <summary>
		/// Sends only when an owner exists, the owner has a method named _OnFabPaintLib (checked
		/// late-bound), and notifications are not suspended. The call passes this object and the
		/// event symbol.
		/// </summary>
		public virtual void __NotifyOwner(__Symbol symEvent)
		{
			if (oOwner != null)
				if (IsMethod(oOwner, (__Usual)"_OnFabPaintLib"))
					if (! lSuspendNotification )
						Send(oOwner, (__Usual)"_OnFabPaintLib", this, (__Usual)symEvent);
				
			
			}





		/// <summary>
		/// Forwards only the percentage to the one-argument overload.
		/// </summary>
		public virtual void ChangeContrast(double percentage, byte bOffset)
		{
				ChangeContrast(percentage);
		}


		/// <summary>
		/// Adjusts contrast in place on the existing handle, so no CreateFrom is needed, then sends
		/// _CONTRAST.
		/// </summary>
		public virtual void ChangeContrast(double percentage)
		{
			if (IsValid)      // has to have valid image
			{
				FreeImageAPI.FreeImage.AdjustContrast(oDibObject, percentage) ;		
				__NotifyOwner("_CONTRAST") ;
			}
		}
		

		/// <summary>
		/// Forwards only gamma to the one-argument overload.
		/// </summary>
		public virtual void ChangeIntensity(double gamma, byte bOffset, double rExponent)
		{
			ChangeIntensity(gamma);
		}
		
		
		/// <summary>
		/// Applies gamma in place and sends _INTENSITY.
		/// </summary>
		public virtual void ChangeIntensity(double gamma)
		{
			if (IsValid)      // has to have valid image
			{
				FreeImageAPI.FreeImage.AdjustGamma(oDibObject, gamma) ;		
				__NotifyOwner("_INTENSITY") ;			
			}
		}
	
		/// <summary>
		/// Adjusts brightness in place and sends _LIGHTNESS.
		/// </summary>
		public virtual void ChangeLightness(double percentage)
		{
			if (IsValid)      // has to have valid image
			{
				FreeImageAPI.FreeImage.AdjustBrightness(oDibObject, percentage ) ;		
				__NotifyOwner("_LIGHTNESS") ;
			}
		}
	
	
		/// <param name="lUseFile">true = use file as the overlay mask</param>
		/// <param name="pRGB">array with colors used as overlay mask</param>
		/// <param name="oBackgroundImage">image to use as overlay mask</param>
		public virtual void Composite(bool lUseFile, FreeImageAPI.RGBQUAD[] pRGB, FabPaintLibBase oBackgroundImage)
		{
			FreeImageAPI.FIBITMAP oTMP=new FreeImageAPI.FIBITMAP() ;       // result image
			// Stays the zero handle when no background image is given, so Composite then runs
			// without one.
			FreeImageAPI.FIBITMAP oBack=new FreeImageAPI.FIBITMAP() ;       // background image


			if (IsValid)      // has to have valid image
			{	
				if (oBackgroundImage !=null)
					oBack = oBackgroundImage.oDibObject;
					
				// Composite returns a new bitmap, and CreateFrom swaps it in for the original; no
				// event of its own is sent beyond _DESTROY.
				oTMP = FreeImageAPI.FreeImage.Composite(oDibObject, lUseFile, pRGB, oBack);		

				CreateFrom(oTMP) ;
			}
			
			return ;
		}


		/// <summary>
		/// Returns a new FabPaintLib that owns its own handle and has no owner, or null when there
		/// is no image. bpp 0 clones at the same depth; 1, 8 and 32 select those depths; any other
		/// value converts with FICD_AUTO (for example, Copy(24)).
		/// </summary>
		public virtual FabPaintLib Copy(int bpp = 0)
		{	
			FabPaintLib oCopy = null ;                    // return image
			FreeImageAPI.FIBITMAP oNew = new FreeImageAPI.FIBITMAP() ;       // image after change color depth
			FREE_IMAGE_COLOR_DEPTH eDepth = FREE_IMAGE_COLOR_DEPTH.FICD_AUTO  ;

			// check for color depth
			if (IsValid)      // has to have valid image
			{
				if (bpp == 1)
					eDepth = FREE_IMAGE_COLOR_DEPTH.FICD_01_BPP ;
				else
				if (bpp == 8)
					eDepth = FREE_IMAGE_COLOR_DEPTH.FICD_08_BPP ;
				else
				if (bpp == 32)
					eDepth = FREE_IMAGE_COLOR_DEPTH.FICD_32_BPP ;
				
				
				if (bpp == 0)
					oNew = FreeImageAPI.FreeImage.Clone(oDibObject);
				else
					oNew = FreeImageAPI.FreeImage.ConvertColorDepth(oDibObject, eDepth, false);
				
				oCopy = new FabPaintLib(oNew, null);
				}
				
			return oCopy;
		}



		/// <summary>
		/// Destroy runs first so the old handle is released. _CREATE is sent even if allocation
		/// fails, so the return value is the only sign of success.
		/// </summary>
		public virtual bool Create(int nWidth = 16, int nHeight = 16, UInt16 nBpp = 8, bool lAlpha = false)
		{
			Destroy();
			// The masks place red in bits 16–23, green in bits 8–15 and blue in bits 0–7.
			oDibObject = FreeImageAPI.FreeImage.Allocate(nWidth, nHeight, nBpp, 0x00FF0000u, 0x0000FF00u, 0x000000FFu);
			
			__NotifyOwner("_CREATE") ;

			return IsValid ;
		}


		/// <summary>
		/// Public load path that also sends _CREATEFROMFILE. The work is done in _CreateFromStream
		/// so that CreateFromHDib can load without this event and send its own.
		/// </summary>
		public virtual bool CreateFromStream(System.IO.Stream Stream)
		{
			_CreateFromStream(Stream)   ;       // do actual work
			
			__NotifyOwner("_CREATEFROMFILE") ;

			return IsValid ;
		}

        /// <summary>
        /// Destroys the current image, then loads from the stream's current position and lets
        /// FreeImage detect the format.
        /// </summary>
        protected virtual bool _CreateFromStream(System.IO.Stream Stream)
        {
            Destroy();
            oDibObject = FreeImageAPI.FreeImage.LoadFromStream(Stream);

            return IsValid ;
        }

		/// <summary>
		/// An empty name leaves the current image untouched and just reports its validity; a null
		/// name throws at Length. The name is trimmed and lower-cased before loading.
		/// </summary>
		public virtual bool CreateFromFile(string cFile)
		{
			if (cFile.Length > 0)
			{
				this.Destroy() ;
				cFile = Lower(Trim(cFile));
				oDibObject = FreeImageAPI.FreeImage.LoadEx(cFile);

				__NotifyOwner("_CREATEFROMFILE") ;
				}

			return IsValid ;
		}

		/// <summary>
		/// Builds a new DIB from the GDI bitmap; the caller keeps the hBitmap, as
		/// CreateFromResourceID does when it deletes it afterwards. _CREATEFROMHBITMAP is sent
		/// whether or not this succeeds.
		/// </summary>
		public virtual unsafe bool CreateFromHBitmap(void* hBitmap)
		{
			this.Destroy();
			oDibObject = FreeImageAPI.FreeImage.CreateFromHbitmap(((IntPtr)hBitmap), System.IntPtr.Zero);

			__NotifyOwner("_CREATEFROMHBITMAP") ;

			return IsValid ;
		}

		/// <summary>
		/// A packed DIB in global memory starts with its info header and has no file header. A file
		/// header typed 'BM' is therefore put in front so the stream loader recognises the bytes as
		/// a BMP file.
		/// </summary>
		public virtual unsafe bool CreateFromHDib(void* hDib)
		{
			_WINBITMAPFILEHEADER pFileHeader = new _WINBITMAPFILEHEADER() ;
			_WINBITMAPINFOHEADER* pInfoHeader ;
			System.IO.MemoryStream ms = null ; 
            byte[] bptrByteArray = null;

			// Locking gives the address of the info header at the start of the block; the matching
			// unlock is in finally.
			pInfoHeader = (_WINBITMAPINFOHEADER*) GlobalLock(hDib) ;

			try
			{
				pFileHeader.bfType = (ushort) 19778	;  // 'BM'
				// Buffer size is the whole global block plus the file header; for example, a
				// 40,000-byte block gives 40,000 plus the header size.
				uint nFileSize = GlobalSize(hDib) ;
				nFileSize += (uint) System.Runtime.InteropServices.Marshal.SizeOf(pFileHeader) ;
				 
				bptrByteArray = new byte[nFileSize];
				// Layout of the buffer: the file header first, then the entire DIB block copied
				// right after it.
				System.Runtime.InteropServices.Marshal.Copy((IntPtr)(&pFileHeader), bptrByteArray, 0, (int)System.Runtime.InteropServices.Marshal.SizeOf(pFileHeader));
				System.Runtime.InteropServices.Marshal.Copy((IntPtr)pInfoHeader, bptrByteArray, (int)System.Runtime.InteropServices.Marshal.SizeOf(pFileHeader), (int)GlobalSize(hDib));
				
				ms = new System.IO.MemoryStream(bptrByteArray);
				_CreateFromStream(ms);
                }
			
			catch(Exception e)
				{
				// Any exception is only written to debug output; the caller learns of failure
				// through the IsValid result.
				Debug.Write(e.Message);
				}
						  
			finally
			{
				// Runs on success and failure alike, so the global block is always unlocked and
				// the stream disposed.
				GlobalUnlock(hDib) ;
				if (ms != null)
					ms.Dispose();
				}


			// Sent even if loading failed.
			__NotifyOwner("_CREATEFROMHDIB") ;

			return IsValid ;
		}
		
		/// <summary>
		/// Copies nSize bytes from unmanaged memory into a managed array and loads them through
		/// CreateFromStream, which sends _CREATEFROMFILE.
		/// </summary>
		public virtual unsafe bool CreateFromPtr(Byte*  pbImage, UInt32 nSize)
		{
			byte[] bptrByteArray ;
			System.IO.MemoryStream ms ; 

			
			bptrByteArray = new byte[nSize] ;
			System.Runtime.InteropServices.Marshal.Copy((IntPtr)pbImage, bptrByteArray, 0, (int) nSize);
			ms = new System.IO.MemoryStream(bptrByteArray);

			this.CreateFromStream(ms);
			
			ms.Dispose();
			return IsValid ;
		}


		public virtual unsafe bool CreateFromResourceID(void* hInst, UInt32 nID)
		{
			IntPtr hResource = new IntPtr();            // resource identifier 

            this.Destroy();

            // The numeric ID is placed in the pointer value itself, so LoadBitmap looks the
            // resource up by ID rather than by a name string.
            hResource = (IntPtr) LoadBitmap(hInst, new __Psz((IntPtr)(int)nID));

			this.CreateFromHBitmap((void*) hResource);

			// The GDI bitmap from LoadBitmap is deleted once its pixels have been copied into the
			// DIB.
			DeleteObject((void*) hResource);           // cleanup 
			return IsValid ;
		}


		/// <summary>
		/// Converts the name to a native string tracked in temporary; finally releases it even if
		/// loading throws.
		/// </summary>
		public virtual unsafe bool CreateFromResourceName(void* hInst, string cResName)
		{
			IntPtr hResource = new IntPtr();            // resource identifier 
            List<IntPtr> temporary = new List<IntPtr>();

			try
			{
				this.Destroy();

            IntPtr ptrString = CompilerServices.String2Psz(cResName, temporary);

            hResource = (IntPtr) LoadBitmap(hInst, new __Psz(ptrString));

				this.CreateFromHBitmap((void*) hResource);

				DeleteObject((void*) hResource);           // cleanup 
				return IsValid ;
			}
			finally
			{
                CompilerServices.String2PszRelease(temporary);
				}
		}


		/// <summary>
		/// Capture size is right minus left by bottom minus top; for example, (10, 20, 110, 70)
		/// gives a 100×50 grab taken from screen point (10, 20). A zero or negative size makes the
		/// Bitmap constructor throw before the current image is destroyed.
		/// </summary>
		public virtual bool CreateFromScreen(int nLeft, int nTop, int nRight, int nBottom)
		{
			System.Drawing.Bitmap  oBitmap = null ;
			System.Drawing.Graphics oGfx = null ;
            System.Drawing.Size  rPoint ;

			rPoint = new System.Drawing.Size(nRight-nLeft, nBottom-nTop) ;
			
			oBitmap = new System.Drawing.Bitmap(rPoint.Width, rPoint.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb) ;
			oGfx = System.Drawing.Graphics.FromImage(oBitmap) ;
			oGfx.CopyFromScreen(nLeft, nTop, 0, 0, rPoint, System.Drawing.CopyPixelOperation.SourceCopy) ;

			this.Destroy() ;

			// Converts the captured GDI+ bitmap into a new FreeImage DIB.
			oDibObject = FreeImageAPI.FreeImage.CreateFromBitmap(oBitmap);
			
			__NotifyOwner("_CREATEFROMSCREEN") ;

			return IsValid;
			}


		/// <summary>
		/// Adopts oNew as the current handle after unloading the old one; the caller must not
		/// unload oNew afterwards.
		/// </summary>
		protected virtual bool CreateFrom(FreeImageAPI.FIBITMAP oNew)
		{
			this.Destroy();
			oDibObject = oNew ;
			return IsValid ;
		}


		/// <summary>
		/// The arguments are reordered into FreeImage's left, top, right, bottom order; the copied
		/// region then replaces the image and _CROP is sent.
		/// </summary>
		public virtual void Crop(int XMin, int XMax, int YMin, int YMax)
		{
			FreeImageAPI.FIBITMAP oTMP = new FreeImageAPI.FIBITMAP() ;
			if (IsValid)      // has to have valid image
			{
				oTMP = FreeImageAPI.FreeImage.Copy(oDibObject, XMin, YMin, XMax, YMax);		
			
				CreateFrom(oTMP) ;
				__NotifyOwner("_CROP") ;
			}
		}

		/// <summary>
		/// Acts only on a valid handle, so a second call does nothing. It unlocks the container
		/// page first, unloads the bitmap, resets the handle to zero, and then sends _DESTROY.
		/// </summary>
		public virtual void Destroy()
		{
			if (IsValid)      // has to have valid image
			{
				if (oContainer != null)           // in multi-page contaoner ?
				{
					oContainer.UnlockPage(this, false) ;
					oContainer = null ;
				}

				FreeImageAPI.FreeImage.Unload(oDibObject) ;
				oDibObject.SetNull() ;
				
				__NotifyOwner("_DESTROY") ;

				}
		}

		/// <summary>
		/// In combined mode (-1), a "Sub." prefix selects the EXIF sub model and "Main." selects
		/// main; the prefix is stripped, for example "Sub.ExposureTime" becomes "ExposureTime".
		/// Without a prefix, main is used. Prefix matching is case-sensitive, and an empty string
		/// means no tag was found.
		/// </summary>
		public virtual string EXIFGetTag(string cTagName)
		{
			// example: 
			//          cTag = oImage:EXIFGetTag("ExposureTime")
			//          ? oImage:EXIFGetTag("Sub.ExposureTime")
			//          ? oImage:EXIFGetTag("Main.TargetPrinter")
			//          ? oImage:EXIFGetTag("Gain")

			string cOut = "";
			FreeImageAPI.Metadata.MetadataTag oTag = null ;
			FREE_IMAGE_MDMODEL nModel = 0 ;


			cOut = "" ;
	
			if (IsValid)      // has to have valid image
				if (EXIFTagCount > 0)
				{
					if ((int) EXIFModel == -1) 
						{
						if (cTagName.IndexOf("Sub.") == 0)   // Sub is supplied, then database is EXIF_EXIF
							{
							nModel = FREE_IMAGE_MDMODEL.FIMD_EXIF_EXIF ;
							cTagName = cTagName.Substring(4) ;
							}
						else 
						if (cTagName.IndexOf("Main.") == 0)  // Main is supplied, then database is EXIF_MAIN
							{
							nModel = FREE_IMAGE_MDMODEL.FIMD_EXIF_MAIN ;
							cTagName = cTagName.Substring(5) ;
							}
						else                                  //  else set to main  
							nModel = FREE_IMAGE_MDMODEL.FIMD_EXIF_MAIN ;
						}
					else						
						nModel = EXIFModel ;
						
					if (FreeImageAPI.FreeImage.GetMetadata(nModel, oDibObject, cTagName, out oTag))
						cOut = oTag.ToString() ;
					
					}

			return cOut ;

		}

		/// <summary>
		/// In combined mode, positions 0 to mainCount−1 address main tags and later positions
		/// address sub tags after subtracting mainCount; for example, with 12 main tags, position
		/// 15 is sub tag 3. A position past the end returns an empty string.
		/// </summary>
		public virtual string EXIFGetTagDescription(uint dwPos)
		{
			// returns the Description of the EXIF tag at the position dwPos

			string cOut = "";
			UInt32 dwCount = 0 ;
			FREE_IMAGE_MDMODEL nModel = 0 ;
			FreeImageAPI.Metadata.MetadataTag oTag = null ;
			bool lFound = false ;
			int i = 0 ;
			FreeImageAPI.FIMETADATA oTagFind = new FreeImageAPI.FIMETADATA() ;   

			if (IsValid)      // has to have valid image
				if (EXIFTagCount > 0)
				{
					if ((int) EXIFModel == -1) 
						{
						dwCount = FreeImageAPI.FreeImage.GetMetadataCount(FREE_IMAGE_MDMODEL.FIMD_EXIF_MAIN, oDibObject)  ;
					
						if (dwPos < dwCount)
							nModel = FREE_IMAGE_MDMODEL.FIMD_EXIF_MAIN ;
						else
							{
							dwPos -= dwCount ;	
							nModel = FREE_IMAGE_MDMODEL.FIMD_EXIF_EXIF ;
							}	
						}
					else					
						nModel = EXIFModel ;
					
				
					// Walks tags from the first one, counting with i; when i equals dwPos the loop
					// stops and oTag holds that tag. If the enumeration runs out first, lFound
					// stays false.
					lFound = false; 
					i = 0 ;
					oTagFind = FreeImageAPI.FreeImage.FindFirstMetadata(nModel, oDibObject, out oTag) ;
					if (! oTagFind.IsNull)
					{
						do
						{
							if (i == dwPos)
							{
								lFound = true ;
								break; 
								}
								
							i = i + 1 ;
						} while (FreeImageAPI.FreeImage.FindNextMetadata(oTagFind, out oTag)) ;
								
					}

					if (lFound)
						cOut = oTag.Description ;
					
				}
				
			return cOut ;

		}
		
		/// <summary>
		/// Same position lookup as EXIFGetTagDescription, but returns the tag's Key.
		/// </summary>
		public virtual string EXIFGetTagShortName(uint dwPos)
		{
			// returns the short name of the EXIF tag at the position dwPos

			string cOut = "";
			UInt32 dwCount = 0 ;
			FREE_IMAGE_MDMODEL nModel = 0 ;
			FreeImageAPI.Metadata.MetadataTag oTag = null ;
			bool lFound = false ;
			int i = 0 ;
			FreeImageAPI.FIMETADATA oTagFind = new FreeImageAPI.FIMETADATA() ;   

			if (IsValid)      // has to have valid image
				if (EXIFTagCount > 0)
				{
					if ((int) EXIFModel == -1) 
						{
						dwCount = FreeImageAPI.FreeImage.GetMetadataCount(FREE_IMAGE_MDMODEL.FIMD_EXIF_MAIN, oDibObject)  ;
					
						if (dwPos < dwCount)
							nModel = FREE_IMAGE_MDMODEL.FIMD_EXIF_MAIN ;
						else
							{
							dwPos -= dwCount ;	
							nModel = FREE_IMAGE_MDMODEL.FIMD_EXIF_EXIF ;
							}	
						}
					else					
						nModel = EXIFModel ;
					
				
					lFound = false; 
					i = 0 ;
					oTagFind = FreeImageAPI.FreeImage.FindFirstMetadata(nModel, oDibObject, out oTag) ;
					if (! oTagFind.IsNull)
					{
						do
						{
							if (i == dwPos)
							{
								lFound = true ;
								break; 
								}
								
							i = i + 1 ;
						} while (FreeImageAPI.FreeImage.FindNextMetadata(oTagFind, out oTag)) ;
								
					}

					if (lFound)
						cOut = oTag.Key ;
					
				}
				
			return cOut ;

		}

		
		/// <summary>
		/// Same position lookup as EXIFGetTagDescription, but returns the tag's value text.
		/// </summary>
		public virtual string EXIFGetTagValue(uint dwPos)
		{
			// returns the value of the EXIF tag at the position dwPos

			string cOut = "";
			UInt32 dwCount = 0 ;
			FREE_IMAGE_MDMODEL nModel = 0 ;
			FreeImageAPI.Metadata.MetadataTag oTag = null ;
			bool lFound = false ;
			int i = 0 ;
			FreeImageAPI.FIMETADATA oTagFind = new FreeImageAPI.FIMETADATA() ;   

			if (IsValid)      // has to have valid image
				if (EXIFTagCount > 0)
				{
					if ((int) EXIFModel == -1) 
						{
						dwCount = FreeImageAPI.FreeImage.GetMetadataCount(FREE_IMAGE_MDMODEL.FIMD_EXIF_MAIN, oDibObject)  ;
					
						if (dwPos < dwCount)
							nModel = FREE_IMAGE_MDMODEL.FIMD_EXIF_MAIN ;
						else
							{
							dwPos -= dwCount ;	
							nModel = FREE_IMAGE_MDMODEL.FIMD_EXIF_EXIF ;
							}	
						}
					else					
						nModel = EXIFModel ;
					
				
					lFound = false; 
					i = 0 ;
					oTagFind = FreeImageAPI.FreeImage.FindFirstMetadata(nModel, oDibObject, out oTag) ;
					if (! oTagFind.IsNull)
					{
						do
						{
							if (i == dwPos)
							{
								lFound = true ;
								break; 
								}
								
							i = i + 1 ;
						} while (FreeImageAPI.FreeImage.FindNextMetadata(oTagFind, out oTag)) ;
								
					}

					if (lFound)
						cOut = oTag.ToString() ;
					
				}
				
			return cOut ;

		}
		/// <summary>
		/// Replaces the image only when the clipboard holds an image; otherwise the current image
		/// is kept and nothing is sent.
		/// </summary>
		public virtual void FromClipboard(UInt32 dwFormat = 2)
		{			
				if (System.Windows.Forms.Clipboard.ContainsImage())
				{
					System.Drawing.Bitmap oImage = (System.Drawing.Bitmap) System.Windows.Forms.Clipboard.GetImage() ;
					Destroy() ;
					oDibObject = FreeImageAPI.FreeImage.CreateFromBitmap(oImage);
					__NotifyOwner("_FROMCLIPBOARD") ;
					}

			return ;
		}

		/// <summary>
		/// Copies blue, green and red into the caller's struct only when a background colour
		/// exists; pRGB must then point to writable memory, and its reserved byte is left as it
		/// was.
		/// </summary>
		public virtual unsafe bool GetBackgroundColor(_WINRGBQUAD* pRGB)
		{
			FreeImageAPI.RGBQUAD oRGB = new FreeImageAPI.RGBQUAD();   	
			bool lOut = false;

			if (IsValid)
			{
				oRGB = new FreeImageAPI.RGBQUAD() ;
				lOut = FreeImageAPI.FreeImage.GetBackgroundColor(oDibObject, ref oRGB) ;		
				
				if (lOut)
				{
					(*pRGB).rgbBlue = oRGB.rgbBlue ;
					(*pRGB).rgbGreen = oRGB.rgbGreen ;
					(*pRGB).rgbRed = oRGB.rgbRed ;
					}
 				}
			
			return lOut;
		}
	
	
		/// <summary>
		/// The greyscale conversion yields a new bitmap that replaces the current one before
		/// _MAKEGRAYSCALE is sent.
		/// </summary>
		public virtual void GrayScale()
		{
			FreeImageAPI.FIBITMAP oConv = new FreeImageAPI.FIBITMAP() ;       // results of conversion 

			if (IsValid)      // has to have valid image
			{
				oConv = FreeImageAPI.FreeImage.ConvertToGreyscale(oDibObject);
				CreateFrom(oConv) ;
				
				__NotifyOwner("_MAKEGRAYSCALE") ;
				}
			
			return ;
		}
	
	
		/// <summary>
		/// Returns the GDI bitmap handle produced by GetBitmapForDevice with no device context, or
		/// zero when there is no image.
		/// </summary>
		public virtual unsafe void* Handle()
		{
			void* pHandle = (void*) 0 ;
			
			if (IsValid)      // has to have valid image
				{
				pHandle = FreeImageAPI.FreeImage.GetBitmapForDevice(oDibObject, IntPtr.Zero, false).ToPointer()  ;		
				}
				
			return pHandle;
		}
		#endregion


		#region METHODS

		/// <summary>
		/// Creates an empty object with no image, no EXIF model selected and BMP as the string
		/// format.
		/// </summary>
		public FabPaintLibBase()
		{
			nExifModel = FREE_IMAGE_MDMODEL.FIMD_NODATA   ;              		

			cAsStringFileFormat = "BMP" ;
		}

		/// <summary>
		/// Takes ownership of the given handle without loading anything.
		/// </summary>
		public FabPaintLibBase(FreeImageAPI.FIBITMAP oDib)
		{
			oDibObject = oDib ;
			nExifModel = FREE_IMAGE_MDMODEL.FIMD_NODATA   ;              		
				
			cAsStringFileFormat = "BMP" ;
			
		}

		public FabPaintLibBase(FreeImageAPI.FIBITMAP oDib, object oOwn)
		{
			oDibObject = oDib ;
			nExifModel = FREE_IMAGE_MDMODEL.FIMD_NODATA   ;              		
					
			cAsStringFileFormat = "BMP" ;
			if (oOwn != null)
				oOwner = oOwn ;
		}
		
		/// <summary>
		/// The file is loaded before oOwner is assigned, so the _CREATEFROMFILE notification from
		/// this load reaches no owner.
		/// </summary>
		public FabPaintLibBase(string cFile, object oOwn)
		{
			this.CreateFromFile(cFile);

			nExifModel = FREE_IMAGE_MDMODEL.FIMD_NODATA   ;              		
		
			cAsStringFileFormat = "BMP" ;
			if (oOwn != null)
				oOwner = oOwn ;
		}

		
		/// <summary>
		/// Leaves the handle zero and records the container so Destroy can unlock the page later.
		/// </summary>
		public FabPaintLibBase(FabMultiPage oMultiContainer, object oOwn)
		{
			oContainer = oMultiContainer ;

			nExifModel = FREE_IMAGE_MDMODEL.FIMD_NODATA   ;              		
				
			cAsStringFileFormat = "BMP" ;
			if (oOwn != null)
				oOwner = oOwn ;
		}

		/// <summary>
		/// Inverts the pixels in place and sends _INVERT.
		/// </summary>
		public virtual void Invert()
		{
			if (IsValid)      // has to have valid image
			{
				FreeImageAPI.FreeImage.Invert(oDibObject) ;
				__NotifyOwner("_INVERT") ;
			}
		}

		
		/// <summary>
		/// Pastes the sub-image's pixels onto this image at Left, Top, and returns FreeImage's
		/// result. It returns false when either image is missing and sends no notification.
		/// </summary>
		public virtual bool PasteSubImage(FabPaintLibBase oSubImage, int Left, int Top)
		{
			FreeImageAPI.FIBITMAP oTMP = new FreeImageAPI.FIBITMAP() ; 
			bool lOut = false;
	
			if (IsValid)      // has to have valid image
			{
				if (oSubImage != null)
				{
					oTMP = oSubImage.oDibObject;
					lOut = FreeImageAPI.FreeImage.Paste(oDibObject, oTMP, Left, Top, 256) ; 		
				}
			}

			return lOut;		
		}

		
		/// <summary>
		/// The rescaled copy replaces the original through CreateFrom.
		/// </summary>
		public virtual void ResizeBilinear(int NewXSize, int NewYSize)
		{
			FreeImageAPI.FIBITMAP oTMP = new FreeImageAPI.FIBITMAP() ; 

			if (IsValid)
			{	
				oTMP = FreeImageAPI.FreeImage.Rescale(oDibObject, NewXSize, NewYSize, FreeImageAPI.FREE_IMAGE_FILTER.FILTER_BILINEAR); 		
				this.CreateFrom(oTMP) ;	
				__NotifyOwner("_RESIZEBILINEAR") ;
			}
			
			return ;
		}


		/// <summary>
		/// Rescales with the box filter.
		/// </summary>
		public virtual void ResizeBox(int NewXSize, int NewYSize, double NewRadius)
		{
			FreeImageAPI.FIBITMAP oTMP = new FreeImageAPI.FIBITMAP() ; 

			if (IsValid)
			{	
				oTMP = FreeImageAPI.FreeImage.Rescale(oDibObject, NewXSize, NewYSize, FreeImageAPI.FREE_IMAGE_FILTER.FILTER_BOX); 		
				this.CreateFrom(oTMP) ;	
				__NotifyOwner("_RESIZEBILINEAR") ;
			}
			
			return ;
		}


		/// <summary>
		/// Rescales with the bicubic filter.
		/// </summary>
		public virtual void ResizeGaussian(int NewXSize, int NewYSize, double NewRadius)
		{
			FreeImageAPI.FIBITMAP oTMP = new FreeImageAPI.FIBITMAP() ; 

			if (IsValid)
			{	
				oTMP = FreeImageAPI.FreeImage.Rescale(oDibObject, NewXSize, NewYSize, FreeImageAPI.FREE_IMAGE_FILTER.FILTER_BICUBIC); 		
					
				this.CreateFrom(oTMP) ;	
				__NotifyOwner("_RESIZEBILINEAR") ;
			}
			
			return ;
		}

		/// <summary>
		/// Rescales with the B-spline filter.
		/// </summary>
		public virtual void ResizeHamming(int NewXSize, int NewYSize, double NewRadius)
		{
			FreeImageAPI.FIBITMAP oTMP = new FreeImageAPI.FIBITMAP() ; 

			if (IsValid)
			{	
				oTMP = FreeImageAPI.FreeImage.Rescale(oDibObject, NewXSize, NewYSize, FreeImageAPI.FREE_IMAGE_FILTER.FILTER_BSPLINE); 		
				
				this.CreateFrom(oTMP) ;	
				__NotifyOwner("_RESIZEBILINEAR") ;
			}
			
			return ;
		}

		public virtual void Rotate(double angle, System.Drawing.Color oColor)
		{
			double nAngle = 0 ;

			if (IsValid)
				{
				// Converts radians to degrees; for example, Math.PI / 2 becomes 90.
				nAngle = angle * (180/Math.PI) ;             // conversion to degrees 

				this.RotateDeg(nAngle, oColor) ;
				}
			
			return ;
		}


		public virtual unsafe void RotateDeg(double angle, System.Drawing.Color oColor)
		{
			
			// Colour struct on the stack whose address is passed to the native call; its reserved
			// byte stays zero.
			_WINRGBQUAD pRGB = new _WINRGBQUAD() ;
			
			if (IsValid)      // has to have valid image
			{
				pRGB.rgbBlue = oColor.B ;
				pRGB.rgbRed= oColor.R ;
				pRGB.rgbGreen = oColor.G ;
								
				// The rotated result becomes the image through CreateFrom, which unloads the
				// pre-rotation bitmap.
				this.CreateFrom(FreeImage_Rotate(oDibObject, angle, (IntPtr) (&pRGB))) ;
				__NotifyOwner("_ROTATE") ;
			}
			
			return ;
		}

		public virtual void SaveAs(string cFileName)
		{	
			// determines the FIF
			if (IsValid)      // has to have valid image
				{
				FreeImageAPI.FreeImage.SaveEx(oDibObject, cFileName);
				}
				
			return ; 
		}


		/// <summary>
		/// Raw integers are cast straight to FreeImage's format and save-flag enums, so callers
		/// must pass FreeImage's own values.
		/// </summary>
		public virtual void SaveAsAny(string cFileName, int FI_Flag ,int FIF)
		{	
			if (IsValid)      // has to have valid image
				{
					FreeImageAPI.FreeImage.SaveEx(oDibObject, 
												  cFileName,
												  (FreeImageAPI.FREE_IMAGE_FORMAT) FIF,
												  (FreeImageAPI.FREE_IMAGE_SAVE_FLAGS) FI_Flag);				
				}

			return ;
		}
		
		public virtual void SaveAsJPEG(string cFileName)
		{	
			if (IsValid)      // has to have valid image
				{
					FreeImageAPI.FreeImage.SaveEx(oDibObject, 
												  cFileName,
												  FreeImageAPI.FREE_IMAGE_FORMAT.FIF_JPEG);
				}

			return ; 
		}
		
		/// <summary>
		/// Quality is passed as the save-flags value; for example, 75 is passed as flags value 75.
		/// </summary>
		public virtual void SaveAsJPEGEx(string cFileName, int Quality)
		{	
			if (IsValid)      // has to have valid image
				{
					FreeImageAPI.FreeImage.SaveEx(oDibObject, 
												  cFileName,
												  FreeImageAPI.FREE_IMAGE_FORMAT.FIF_JPEG,
												  (FreeImageAPI.FREE_IMAGE_SAVE_FLAGS) Quality) ;
				}
				
			return ; 
		}
		
		public virtual void SaveAsPNG(string cFileName)
		{	
			if (IsValid)      // has to have valid image
				{
					FreeImageAPI.FreeImage.SaveEx(oDibObject, 
												  cFileName,
												  FreeImageAPI.FREE_IMAGE_FORMAT.FIF_PNG);
				}
				
			return ; 
		}
		
		/// <summary>
		/// The level number is passed directly as the PNG save-flags value.
		/// </summary>
		public virtual void SaveAsPNGEx(string cFileName, int PNGLevel)
		{	
			if (IsValid)      // has to have valid image
				{
					FreeImageAPI.FreeImage.SaveEx(oDibObject, 
												  cFileName,
												  FreeImageAPI.FREE_IMAGE_FORMAT.FIF_PNG,
												  (FreeImageAPI.FREE_IMAGE_SAVE_FLAGS) PNGLevel) ;
				}
				
			return ; 
		}
		
		public virtual void SaveAsTIFF(string cFileName)
		{	
			if (IsValid)      // has to have valid image
				{
					FreeImageAPI.FreeImage.SaveEx(oDibObject, 
												  cFileName,
												  FreeImageAPI.FREE_IMAGE_FORMAT.FIF_TIFF) ;
				}
				
			return ; 
		}
		
		/// <summary>
		/// Quality is passed directly as the TIFF save-flags value.
		/// </summary>
		public virtual void SaveAsTIFFEx(string cFileName, int Quality)
		{	
			if (IsValid)      // has to have valid image
				{	
					FreeImageAPI.FreeImage.SaveEx(oDibObject, 
												  cFileName,
												  FreeImageAPI.FREE_IMAGE_FORMAT.FIF_TIFF, 
												  (FreeImageAPI.FREE_IMAGE_SAVE_FLAGS) Quality) ;
				}
				
			return ; 
		}
		
		/// <summary>
		/// Builds the RGB quad from the colour first; returns false when there is no image.
		/// </summary>
		public virtual bool SetBackgroundColor(System.Drawing.Color oColor)
		{
			bool lOut=false;
			FreeImageAPI.RGBQUAD oRGB=new FreeImageAPI.RGBQUAD();

			lOut = false ;
			oRGB = new FreeImageAPI.RGBQUAD(oColor);

			if (IsValid)      // has to have valid image
				lOut = FreeImageAPI.FreeImage.SetBackgroundColor(oDibObject, ref oRGB) ; 		
			

			return lOut;
		}

		
		/// <summary>
		/// Images that are not standard bitmaps are first converted to a temporary standard bitmap,
		/// which is put on the clipboard and then unloaded. Standard bitmaps go to the clipboard
		/// directly, and nothing is sent to the owner.
		/// </summary>
		public virtual void ToClipboard()
		{
			FreeImageAPI.FIBITMAP oTMP = new FreeImageAPI.FIBITMAP() ; 

			System.Drawing.Bitmap oBMP = null ;       // result image
			
			
			if (IsValid)      // has to have valid image
			{
				if (FreeImageAPI.FreeImage.GetImageType(oDibObject) != FreeImageAPI.FREE_IMAGE_TYPE.FIT_BITMAP)
				{
					oTMP = FreeImageAPI.FreeImage.ConvertToType(oDibObject, FreeImageAPI.FREE_IMAGE_TYPE.FIT_BITMAP, true);
					oBMP = FreeImageAPI.FreeImage.GetBitmap(oTMP) ;
					System.Windows.Forms.Clipboard.SetImage(oBMP) ;
					FreeImageAPI.FreeImage.Unload(oTMP);
				}
				else
				{
					oBMP = FreeImageAPI.FreeImage.GetBitmap(oDibObject) ;
					System.Windows.Forms.Clipboard.SetImage(oBMP) ;
				}
			}
		}
		#endregion
	}

}
