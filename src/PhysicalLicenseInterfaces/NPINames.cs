/*
 * Holds NPI product names as public string constants, with no logic of its own. Field names must
 * be valid C# identifiers, so dots, hyphens and dropped prefixes make many names differ from their
 * text. Use the constant rather than a retyped literal to get the exact string. The InitialRelease
 * arguments on the WLAN and ZigBee flags are written as literals with the same text as some of
 * these values, such as "Beagle2.6".
 */
namespace Agilent.SA.PhysicalLicenseInterfaces
{
	/// <summary>
	/// Product names for NPI values.
	/// </summary>
	public static class NpiNames
	{
		/// <summary>
		/// As const strings, these values are copied into each referencing assembly at compile
		/// time, so a changed value reaches those assemblies only when they are rebuilt.
		/// </summary>
		public const string MXA1				= "MXA1";			
		public const string MXA3				= "MXA3";			
		public const string EXA1				= "EXA1";			
		/// <summary>
		/// In many field names an underscore stands for a dot: MXA3_5 holds "MXA3.5". Read each
		/// value anyway, because some keep the underscore.
		/// </summary>
		public const string MXA3_5				= "MXA3.5";		
		public const string MXA4_5				= "MXA4.5";		
		public const string MXA5				= "MXA5";			
		public const string MXA6				= "MXA6";			
		public const string MXA6MR				= "MXA6MR";		
		public const string MXA6_5				= "MXA6.5";		
		public const string MXA6_6				= "MXA6.6";		
		public const string CXA1				= "CXA1";			
		public const string PXA1				= "PXA1";			
		public const string PXA1MR				= "PXA1MR";		
		public const string XOBT				= "XOBT";			
		public const string XA7					= "XA7";
		public const string XA8					= "XA8";
		public const string CXA2				= "CXA2";
		public const string XA9					= "XA9";
		public const string PXA3				= "PXA3";
		public const string XA9_5				= "XA9.5";
		/// <summary>
		/// The EXT_, MAPP_ and XM_ prefixes belong only to the field name: EXT_Mastiff holds
		/// "Mastiff".
		/// </summary>
		public const string EXT_Mastiff			= "Mastiff";
		public const string EXT1				= "EXT1";
		public const string EXT_Snoopy			= "Snoopy";
		public const string XA10				= "XA10";
		public const string XA10_5				= "XA10.5";
		public const string XA11				= "XA11";         
		public const string EXT_Rosberg			= "Rosberg";  
		public const string XA12				= "XA12";			        
		public const string CXA3				= "CXA3";			        
		public const string EXT_Makinen			= "Makinen";  
		public const string PC1					= "PC1";
		public const string XA13                = "XA13";         
		/// <summary>
		/// Here the underscore is kept: XA13_EMC holds "XA13_EMC", while XA13_5 holds "XA13.5".
		/// </summary>
		public const string XA13_EMC            = "XA13_EMC";		
		public const string XA13_5              = "XA13.5";
		public const string MAPP_Baker			= "Baker";

		public const string XM_Beagle1			= "Beagle1";
		public const string XA14                = "XA14";         
		public const string MAPP_Stuart			= "Stuart";
		/// <summary>
		/// XM_T fields hold the longer Terminator form: XM_T1 holds "Terminator1".
		/// </summary>
		public const string XM_T1				= "Terminator1";
		public const string XM_Beagle2			= "Beagle2";           
		public const string XM_Beagle2_FM		= "Beagle2_FM";     
		/// <summary>
		/// These underscores stay: XM_Beagle2_4FD holds "Beagle2_4FD", while XM_Beagle2_4 holds
		/// "Beagle2.4".
		/// </summary>
		public const string XM_Beagle2_4FD		= "Beagle2_4FD";    
		public const string XM_Beagle2_1		= "Beagle2.1";
		public const string XA14_5              = "XA14.5";
		/// <summary>
		/// XA14_5MR holds "XA14.5MR", so the MR suffix follows the dotted number directly.
		/// </summary>
		public const string XA14_5MR			= "XA14.5MR";       
		public const string XA14_5MXE			= "XA14.5MXE";      
		public const string XA14_5MR2       	= "XA14.5MR2";
		public const string XM_Beagle2_2		= "Beagle2.2";
		public const string XM_T1_5				= "Terminator1.5";  
		public const string XM_T2				= "Terminator2";       
		public const string XM_T2_1             = "Terminator2.1";
		public const string MAPP_Stuart2		= "Stuart2";
		public const string CXI1				= "CXI1";           
		public const string XA15                = "XA15";
        public const string UXA1                = "UXA1";
		public const string XM_Beagle2_4		= "Beagle2.4";
		public const string XM_Beagle2_5		= "Beagle2.5";	            
		public const string XA16                = "XA16";                    
		public const string XA16MR              = "XA16MR";                                   
		public const string Cannon2				= "Cannon2";           
		public const string Cannon2_5			= "Cannon2.5"; 
        public const string Cannon2_6			= "Cannon2.6";                        
		/// <summary>
		/// The underscore here stands for a hyphen: NFA_B holds "NFA-B".
		/// </summary>
		public const string NFA_B               = "NFA-B";                                   
		public const string XA17                = "XA17";  
		public const string M90XA_17			= "M90XA_17";          
		public const string XM_Beagle2_6		= "Beagle2.6";             
		public const string XM_Beagle2_7		= "Beagle2.7";                         
		public const string XA17MR              = "XA17MR";                                 
		public const string XM_T3				= "Terminator3";             
		public const string XM_T3_Opt3			= "Terminator3_Opt3";                 
		public const string XA18                = "XA18";                 
		public const string XA18MR              = "XA18MR";                           
		public const string XA18MR2             = "XA18MR2";                        
		public const string PXA2				= "PXA2";
		public const string XA18_5              = "XA18.5"; 
		public const string XA19				= "XA19";
		public const string XM_T3_Opt3_2        = "Terminator3_Opt2.3";
		/// <summary>
		/// Compared as text, "XA19.10" sorts before "XA19.25" and "XA19.5", because ordinal order
		/// goes character by character.
		/// </summary>
		public const string XA19_10				= "XA19.10";
        public const string EXM_19				= "EXM_19";
		public const string XA19_25				= "XA19.25";
        public const string XA19_5				= "XA19.5";
        public const string XA_VESD             = "XA_VESD";
        public const string XA20                = "XA20";
        public const string Bugatti28			= "Bugatti28";
        public const string XA21				= "XA21";
		public const string Casper1				= "Casper1";
		/// <summary>
		/// Casper1_1 keeps its underscore in the value, unlike XM_Beagle2_1, which holds
		/// "Beagle2.1".
		/// </summary>
		public const string Casper1_1			= "Casper1_1";
		public const string PXE1				= "PXE1";
        /// <summary>
        /// Both values are the same as their field names.
        /// </summary>
        public const string BetaTBD             = "BetaTBD";
        public const string TBD                 = "TBD";

    }
}
