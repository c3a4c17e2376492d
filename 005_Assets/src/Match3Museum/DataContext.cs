/*
 * Base class for data objects stored as JSON in resource entries named after the subclass in lower
 * case. Subclasses override ToJson and FromJson; the base versions return an empty string and
 * report failure. Save writes the "~" entry and, when IsSafe, the unprefixed one too. Load reads
 * the unprefixed entry and falls back to the "~" entry when parsing fails. Load uses
 * _ResourcesManager, which the base constructor leaves unassigned.
 */
using Common;
using System;
using System.IO;
using System.Text;
using Object = UnityEngine.Object;
namespace Match3Museum
{
    public class DataContext
    {
        protected IResourcesManager _ResourcesManager;
        protected IBuildConfig _BuildConfig;
        protected IPoolManager _PoolManager;
        /// <summary>
        /// Subclasses can return false to skip Save's second write to the unprefixed entry.
        /// </summary>
        public virtual bool IsSafe { get { return true; } }
    
        public DataContext()
        {

        }

        public void Save()
        {
            // For a subclass named PlayerData this gives playerdata, so the entries are
            // ~playerdata and playerdata.
            string pathJson = GetType().Name.ToLower();
            ResourceItem ri = ResourcesConfig.GetItem("~" + pathJson);

            if (ri == null)
            {
                throw new UnityEngine.UnityException("invalid resource ~" + pathJson);
            }

            string _PathFile = ri.GetPathByDestination();
            _PathFile = _PathFile.Replace("file://", string.Empty);
            using (StreamWriter sw = new StreamWriter(_PathFile))
            {
                sw.WriteLine(ToJson());
            }

            if (IsSafe)
            {
                ri = ResourcesConfig.GetItem(pathJson);
                _PathFile = ri.GetPathByDestination();
                _PathFile = _PathFile.Replace("file://", string.Empty);
                using (StreamWriter sw = new StreamWriter(_PathFile))
                {
                    sw.WriteLine(ToJson());
                }
            }
        }

        public void Load(Action callbackDone)
        {
            bool pendingFallback = false;
            Action<object> tmpAction = delegate (object dt)
           {
               // A null resource feeds the object's own ToJson output back into FromJson;
               // pendingFallback stays false, so the outer callback still calls callbackDone.
               if (dt == null)
               {
                   var json = ToJson();
                   FromJson(json);
                   return;
               }

               string json1 = string.Empty;
               // Data arrives as a WWW, as raw bytes decoded as UTF-8, or as anything else, which
               // is cast to TextAsset and throws if it is not one.
               if (dt is UnityEngine.WWW)
               {
                   var www = (UnityEngine.WWW)dt;
                   json1 = www.text;
               }
               else if(dt is byte[])
               {
                   json1 = Encoding.UTF8.GetString((dt as byte[]));
               }
               else
               {
                   UnityEngine.TextAsset ta = (UnityEngine.TextAsset)dt;
                   json1 = ta.text;
               }

               var res = FromJson(json1);

               if (!res)
               {
                   // Set before the "~" request so the outer callback skips callbackDone and only
                   // the fallback callback calls it, even when this request completes
                   // synchronously.
                   pendingFallback = true;
                   _ResourcesManager.GetResource("~" + GetType().Name.ToLower(), delegate (object data)
                   {
                       string error = string.Empty;
                       string json = string.Empty;
                       if (data is UnityEngine.WWW)
                       {
                           UnityEngine.WWW www = (UnityEngine.WWW)data;
                           error = www.error;
                           json = www.text;
                       }
                       else if(data is byte[])
                       {
                           json = HelpersUtils.GetText((byte[])data);
                       }
                       else
                       {
                           UnityEngine.Debug.LogError(GetType().Name.ToLower());
                           UnityEngine.TextAsset ta = (UnityEngine.TextAsset)data;
                           json = ta.text;
                       }
                       res = FromJson(json);
                       // A failed fallback is only logged, with the WWW error when there is one;
                       // callbackDone runs either way.
                       if (!res)
                           UnityEngine.Debug.LogError("load " + GetType().Name.ToLower() + "fail : " + error);
                       if (callbackDone != null)
                           callbackDone();
                   });
               }
           };

            // The main key has no "~" prefix. callbackDone is optional and runs once the data, or
            // the "~" copy, has been applied.
            _ResourcesManager.GetResource(GetType().Name.ToLower(), (resource) => {
                // tmpAction must run before the check because it is what sets pendingFallback.
                tmpAction(resource);

                if(callbackDone != null && !pendingFallback)
                {
                    callbackDone();
                }
            });
        }

        public virtual bool FromJson(string json)
        {
            // Reports failure, so a subclass that does not override it always triggers the "~"
            // fallback on load.
            return false;
        }

        public virtual string ToJson()
        {
            return string.Empty;
        }
    }
}
