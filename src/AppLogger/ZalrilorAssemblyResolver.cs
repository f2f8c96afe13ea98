/*
 * Loads assemblies the runtime cannot find by itself from the folder that holds this code's own
 * assembly. Initialize must be called before the first failed lookup. After that, each failed
 * lookup reaches the handler, which turns the requested name into a file name and loads that file.
 */
using System;
using System.IO;
using System.Reflection;

namespace ZALRILOR
{
    public static class ZalrilorAssemblyResolver
    {
        /// <summary>
        /// 事件绑定
        /// 此方法必须要在程序第一次启动的地方进行唤起
        /// 否则将找不到dll
        /// </summary>
        public static void Initialize()
        {
            AppDomain.CurrentDomain.AssemblyResolve += AdapterResolveEventHandler;
        }

        /// <summary>
        /// 所有的dll都将要从此处的路径解析
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        private static Assembly AdapterResolveEventHandler(object sender, ResolveEventArgs args)
        {
            try
            {
                // 拿到传入的名字
                //***每次进行dll的添加进入这里是最重要的
                var name = args.Name;
                if (name.Contains(","))
                {
                    // 截取本体dll的名称
                    name = name.Substring(0, name.IndexOf(','));
                }

                // 切割到bin/debug/下面的路径
                // 说明 Environment.CurrentDirectory 不能拿到程序真正的执行目录

                // 拿到真正的工作路径
                var directory = Path.GetDirectoryName(Environment.ExpandEnvironmentVariables(Assembly.GetExecutingAssembly().Location));

                //  拿到需要进行引用的路径名称
                var adapterPath = Path.Combine(directory, name + ".dll");
                // 加载程序集
                return Assembly.LoadFrom(adapterPath);
            }
            catch (Exception)
            {
                // Any failure, such as a missing file, returns null, so the runtime reports its
                // own load failure.
                return null;
            }
        }
    }
}
