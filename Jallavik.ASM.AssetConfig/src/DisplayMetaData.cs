/*
 * Describes how a metadata field is shown. DisplayMetaData stores a UI type (html by default) and
 * whether multiple values are allowed (true by default). DisplayViewMetaData adds a parameter
 * string and an instance type. DisplayViewMetaDataList adds lists of assets, parameters and asset
 * IDs. The base type is serialized in the urn:jallavik.assetconfig XML namespace.
 */
using System.Xml.Serialization;

namespace Jallavik.ASM.AssetConfig
{
    [XmlType(Namespace = "urn:jallavik.assetconfig")]
    public class DisplayMetaData
    {
        private UIType _uiType = UIType.html;
        private bool _isMultiple = true;
        private string _root;
        private string _appName;
        private string _protocol;
        private string _serverName;
        private string _machineName;
        public DisplayMetaData()
        { 
        }

        public string Root
        {
            get { return _root; }
            set { _root = value; }
        }

        public string AppName
        {
            get { return _appName; }
            set { _appName = value; }
        }

        public string Protocol
        {
            get { return _protocol; }
            set { _protocol = value; }
        }

        public string ServerName
        {
            get { return _serverName; }
            set { _serverName = value; }
        }

        public string MachineName
        {
            get { return _machineName; }
            set { _machineName = value; }
        }

        public UIType UIType
        {
            get
            {
                return _uiType;
            }
            set
            {
                _uiType = value;
            }
        }
        public bool Multiple
        {
            set
            {
                _isMultiple = value;
            }
            get
            {
                return _isMultiple;
            }
        }

        public override string ToString()
        {
            string temp = "";
            // With the defaults this gives "UITypehtml , Multiple True". There is no separator
            // between the label and the enum name.
            temp = "UIType"  + _uiType.ToString() + " , Multiple " + _isMultiple.ToString() ;
            return temp;
        }
    }
    public class DisplayViewMetaData : DisplayMetaData
    {
        private string _param = "";
        private InstanceType _instanceType = InstanceType.current;
        
        public DisplayViewMetaData()
        {
        }

        public string Param
        {
            get
            {
                return _param;
            }
            set
            {
                _param = value;
            }
        }

        public InstanceType InstanceType
        {
            get
            {
                return _instanceType;
            }
            set
            {
                _instanceType = value;
            }
        }

        public override string ToString()
        {
            string temp = base.ToString();
            // Extends the base text, so the defaults give "UITypehtml , Multiple True , param =  ,
            // InstanceType = current".
            temp += " , param = " + _param + " , InstanceType = " + _instanceType;
            return temp;
        }
    }
    /// <summary>
    /// Inherits only the display settings and does not override ToString, so its text shows UIType
    /// and Multiple but none of the lists.
    /// </summary>
    public class DisplayViewMetaDataList : DisplayMetaData
    {
        private AssetDataList assetList;
        private BaseDataList paramList;
        private BaseDataList assetIDList;
        private InstanceType instanceType = InstanceType.current;

        /// <summary>
        /// All three lists are created here, so the getters return empty lists rather than null on
        /// a new object. The setters can still replace them with null.
        /// </summary>
        public DisplayViewMetaDataList()
        {
            assetList = new AssetDataList();
            paramList = new BaseDataList();
            assetIDList = new BaseDataList();
        }

        public InstanceType InstanceType
        {
            get { return instanceType; }
            set { instanceType = value; }
        }

        public BaseDataList Parameters
        {
            get { return paramList; }
            set { paramList = value; }
        }

        public BaseDataList AssetIDs
        {
            get { return assetIDList; }
            set { assetIDList = value; }
        }

        public AssetDataList Assets
        {
            get { return assetList; }
            set { assetList = value; }
        }
    }
}
