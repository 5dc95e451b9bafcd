/*
 * Loads localized strings, images and icons from file-based .resources files for the current
 * culture and formats dates, times and numbers for that culture. Build it either with the
 * two-argument constructor or with the parameterless one followed by LoadResourceFile, which sets
 * the base name, folder, resource manager and event log used by every lookup. Each lookup failure
 * is written to the Application event log and rethrown. Separate registry helpers work out the
 * configured culture and the localized resource folder.
 */
using System;
using System.Diagnostics;
using System.Resources;
using System.Drawing;
using System.Globalization;
using System.Runtime;
using Microsoft.Win32;

namespace Honeywell.International
{
	public class Resources 
	{
		/// <summary>
		/// Created by the constructor and LoadResourceFile with the source name held at that
		/// moment, so setting EventSource later only takes effect on the next LoadResourceFile.
		/// </summary>
		private EventLog EventLog1;
		private string mEventSource = "Honeywell.International";
		/// <summary>
		/// Used by GetAbsoluteDirPath when the install values are absent; unlike the built path, it
		/// carries no locale folder.
		/// </summary>
		private string mstr_RC_PATH    =  @"C:\Program Files\Honeywell\Experion PKS\Engineering Tools\RC";
		private string mstr_REGISTRY_PATH =  @"SOFTWARE\Honeywell\International\LangID\EPKSCultureName";
		private string mstr_INSTALL_PATH  =  @"SOFTWARE\Honeywell\TPS50\InstallInfo";

		private string resBaseFileName=null;
		private string resFilePath=null;
		/// <summary>
		/// Stays null after the parameterless constructor until LoadResourceFile succeeds, and
		/// every lookup reads it.
		/// </summary>
		private System.Resources.ResourceManager resManager=null;
		public  Resources(string ResourceBaseFileName,string ResourceFilePath)
		{
			resBaseFileName=ResourceBaseFileName;
			resFilePath=ResourceFilePath;
			EventLog1 = new System.Diagnostics.EventLog( "Application", ".", mEventSource );
			try
			{
				resManager=System.Resources.ResourceManager.CreateFileBasedResourceManager(resBaseFileName,resFilePath,null);
			}
			catch(Exception ex)
			{
				EventLog1.WriteEntry(ex.ToString(), EventLogEntryType.Error );						
				throw;
			}

		}
		/// <summary>
		/// Leaves the resource manager and event log unset, so LoadResourceFile must run before any
		/// lookup.
		/// </summary>
		public Resources()
		{		
		}
		public string getString(string aliasName)
		{
			string sReturnedString=null;
			try
			{
				sReturnedString=resManager.GetString(aliasName,System.Globalization.CultureInfo.CurrentCulture); 
				// A missing alias comes back as null and is turned into an exception, so callers
				// never receive null.
				if(sReturnedString==null)
				{
					throw new System.ArgumentNullException();
				}
				
				return sReturnedString;
			}
			catch(System.ArgumentNullException ex)
			{
				EventLog1.WriteEntry(ex.ToString() +" \n\nThe alias name '" + aliasName + "' was not found.  The default .resources file is (" + resFilePath + "\\" + resBaseFileName + ").",EventLogEntryType.Error); 
				throw;
			}
			catch(Exception ex)
			{
				EventLog1.WriteEntry(ex.ToString(),EventLogEntryType.Error); 						
				throw;
			}			
		}
		public string getString(string aliasName,params string[] subString)
		{
			string sReturnedString=null;
			try
			{
				// A missing alias gives String.Format a null format, which throws
				// ArgumentNullException itself and lands in the same catch as the null check
				// below.
				sReturnedString=String.Format(resManager.GetString(aliasName,System.Globalization.CultureInfo.CurrentCulture),subString);					
				if(sReturnedString==null)
				{
					throw new System.ArgumentNullException();
				}
				return sReturnedString;
			}
			catch(System.ArgumentNullException ex)
			{
				EventLog1.WriteEntry(ex.ToString() +" \n\nThe alias name '" + aliasName + "' was not found.  The default .resources file is (" + resFilePath + "\\" + resBaseFileName + ").",EventLogEntryType.Error); 						
				throw;
			}
			catch(System.FormatException ex)
			{
				EventLog1.WriteEntry(ex.ToString() +" \n\nNot enough strings were sent to the method for substitution for the alias '" + aliasName + ".",EventLogEntryType.Error); 						
				throw;
			}
			catch(Exception ex)
			{
				EventLog1.WriteEntry(ex.ToString(),EventLogEntryType.Error); 						
				throw;
			}

		}
		public Object getObject(string aliasName)
		{
			Object objReturned=null;
			try
			{
				objReturned=resManager.GetObject(aliasName,System.Globalization.CultureInfo.CurrentCulture); 
				if(objReturned==null)
				{
					throw new System.ArgumentNullException();
				}
				
				return objReturned;
			}
			catch(System.ArgumentNullException ex)
			{
				EventLog1.WriteEntry(ex.ToString() +" \n\nThe alias name '" + aliasName + "' was not found.  The default .resources file is (" + resFilePath + "\\" + resBaseFileName + ").",EventLogEntryType.Error); 
				throw;
			}
			catch(Exception ex)
			{
				EventLog1.WriteEntry(ex.ToString(),EventLogEntryType.Error); 						
				throw;
			}			
		}
		public string GetLocalizedDate()
		{
			
			return System.DateTime.Now.ToLongDateString(); //if we want to see long date
		}
		/// <summary>
		/// Casts whatever object is stored under the name, so an entry that is not an Image throws
		/// InvalidCastException here, not in getObject.
		/// </summary>
		public Image GetLocalizedImage(string NameofResourceinRFile)
		{			
			return (Image) getObject(NameofResourceinRFile);
		}
		public Icon GetLocalizedICon(string NameofResourceinRFile)
		{			
			return (Icon) getObject(NameofResourceinRFile);
		}
		public string GetLocalizedNumberFormat(double Number)
		{
			// Format "n" adds group separators and two decimals for the culture, for example
			// 1234.5 gives "1,234.50" under en-US and "1.234,50" under de-DE.
			CultureInfo ci = new CultureInfo(CultureInfo.CurrentCulture.ToString());
			NumberFormatInfo nfi = ci.NumberFormat;

			//This is locale dependend,
			return Number.ToString("n",nfi); 
		}
		public string GetLocalizedTime()
		{
			return  System.DateTime.Now.ToLongTimeString();
		}
		public string GetLocalizedString(string NameofResourceinRFile)
		{
			return getString(NameofResourceinRFile);
		}
		/// <summary>
		/// Same setup as the two-argument constructor, but a failure is logged and reported as
		/// false instead of thrown.
		/// </summary>
		public bool LoadResourceFile(string ResourceBaseFileName,string ResourceFilePath)
		{
			bool ret_Status=true;
			resBaseFileName=ResourceBaseFileName;
			resFilePath=ResourceFilePath;
			EventLog1 = new System.Diagnostics.EventLog( "Application", ".", mEventSource );
			try
			{
				resManager=System.Resources.ResourceManager.CreateFileBasedResourceManager(resBaseFileName,resFilePath,null);
			}
			catch(Exception ex)
			{
				EventLog1.WriteEntry(ex.ToString(), EventLogEntryType.Error );						
				ret_Status=false;
			}
			return ret_Status;
		}

		public string EventSource
		{
			get
			{
				return mEventSource;
			}
			set
			{
				mEventSource = value;
			}
		}

		public string ResourceFileName
		{
			get
			{
				return resBaseFileName;
			}
			set
			{
				resBaseFileName = value;
			}
		}

		public string ResourceFilePath
		{
			get
			{
				return resFilePath;
			}
			set
			{
				resFilePath = value;
			}
		}
		public string GetAbsoluteDirPath()
		{
			string locale=null;
			string absDirPath=null;
			string InstallDrive=null;
			string InstallDir=null;
			try
			{
				locale=GetThreeLetterLocaleName();
				RegistryKey r_Key = Registry.LocalMachine;	
				// If the key is absent OpenSubKey returns null, the next read throws, and the
				// catch makes the method return null.
				r_Key = r_Key.OpenSubKey(mstr_INSTALL_PATH);	
				InstallDrive = r_Key.GetValue("InstallDrive") as string;
				InstallDir = r_Key.GetValue("InstallDir") as string;
				if(InstallDrive!=null && InstallDir!=null)
				{
					// For example drive "D:", folder "\Honeywell" and a French culture giving
					// "FRA" yield "D:\Honeywell\RC\FRA".
					absDirPath=InstallDrive + InstallDir + @"\RC\" + locale;
				}
				else
				{
					absDirPath = mstr_RC_PATH;
				}
			}
			catch
			{
				absDirPath=null;
			}

			return absDirPath;
		}
		public string GetThreeLetterLocaleName()
		{
			string locale=null;
			try
			{
				CultureInfo iCultInfo;
				iCultInfo = GetCurrentCultureInfo();
				// The Windows three-letter name, such as "ENU" or "FRA", is what names the
				// per-locale folder in GetAbsoluteDirPath.
				locale=iCultInfo.ThreeLetterWindowsLanguageName;				
			}
			catch
			{
				locale=CultureInfo.CurrentCulture.ThreeLetterWindowsLanguageName;
			}

			return locale;
		}
		public CultureInfo GetCurrentCultureInfo()
		{
		
			string strCurrCulture=null;
			//read from registry, create require Culture Info and return that
			CultureInfo iCultInfo;
			try
			{
				RegistryKey  r_Key = Registry.LocalMachine;	
				r_Key = r_Key.OpenSubKey(mstr_REGISTRY_PATH);
				
				if(r_Key!=null)
				{
					// A missing CultureName value makes GetValue return null, so ToString throws
					// and the catch falls back to the current culture.
					strCurrCulture=r_Key.GetValue("CultureName").ToString();				
				}
				if(r_Key==null ||strCurrCulture==null)
				{
					//in case if key does not exsit, stick to the default culture 
					strCurrCulture=CultureInfo.CurrentCulture.ToString();
				}				
				// CreateSpecificCulture turns a neutral name into a specific one, so "fr" becomes
				// fr-FR, which gives GetLocalizedNumberFormat-style formatting a full region.
				iCultInfo=CultureInfo.CreateSpecificCulture(strCurrCulture);

			}
			catch
			{
				strCurrCulture=CultureInfo.CurrentCulture.ToString();
				iCultInfo=CultureInfo.CreateSpecificCulture(strCurrCulture);
			}

			return iCultInfo;
			
		}
	}
}
