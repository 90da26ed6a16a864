/*
 * Builds the product engine that plugs into DBMaintain. It creates the product info and reads this
 * assembly's file version. Then it fills the shared DBMaintain.Engine's step list with one
 * instance of every concrete IStep type in this assembly, passing itself to each one.
 */
using System;
using System.Linq;
using DBMaintain;

namespace CoTaxProMaintain
{
    public class Engine : DBMaintain.IProductEngine
    {
        IProductInfo _ProductInfo;
        System.Diagnostics.FileVersionInfo _FileVersionInfo;
        DBMaintain.Engine _MaintainEngine = new DBMaintain.Engine();
        string _Create = "CoTaxProMaintain.Engine";

        public Engine()
        {
            _ProductInfo = new ProductInfo();
            _FileVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            System.Type type = typeof(IStep);
            // IsAbstract also filters out interfaces, so IStep itself is skipped. Steps are added
            // in the order GetTypes returns them, and nothing here sorts them.
            foreach (Type t in System.Reflection.Assembly.GetExecutingAssembly().GetTypes().Where(x => !x.IsAbstract && type.IsAssignableFrom(x)))
            {
                // NonPublic is needed because the step constructors are internal. Each step reads
                // ProductInfo and MaintainEngine, so both must be set before this loop runs.
                IStep o = (IStep)System.Activator.CreateInstance(t, System.Reflection.BindingFlags.CreateInstance | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new object[] { this }, null);
                MaintainEngine.Steps.Add(o);
            }
        }

        public DBMaintain.IProductInfo ProductInfo
        {
            get
            {
                return _ProductInfo;
            }
        }

        public System.Diagnostics.FileVersionInfo FileVersionInfo
        {
            get
            {
                return _FileVersionInfo;
            }
        }

        public DBMaintain.Engine MaintainEngine
        {
            get
            {
                return _MaintainEngine;
            }
        }

        public string Create
        {
            get
            {
                return _Create;
            }
        }

        public string LoadResourceString(string name)
        {
            return new System.Resources.ResourceManager("MyResources", System.Reflection.Assembly.GetExecutingAssembly()).GetString(name);
        }
    }
}
