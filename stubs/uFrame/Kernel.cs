// Stand-in for uFrame's kernel (uFrame.Kernel): system services, injection into uFrameComponents.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace uFrame.Kernel
{
    public interface ISystemService
    {
        void Setup();
    }

    public class SystemServiceMonoBehavior : MonoBehaviour, ISystemService
    {
        public virtual void Setup() { }
    }

    /// <summary>
    /// In Start: registers every ISystemService on its object and children for injection, calls
    /// Setup on each, then marks the kernel loaded.
    /// </summary>
    public class uFrameKernel : MonoBehaviour
    {
        public static bool IsKernelLoaded { get; set; }

        static readonly List<ISystemService> services = new List<ISystemService>();

        void Start()
        {
            foreach (MonoBehaviour behaviour in GetComponentsInChildren<MonoBehaviour>(true))
                if (behaviour is ISystemService service) services.Add(service);
            foreach (ISystemService service in services) service.Setup();
            IsKernelLoaded = true;
        }

        /// <summary>Fills the object's [Inject] fields with the first service of the field's type.</summary>
        public static void Inject(object target)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsDefined(typeof(uFrame.IOC.InjectAttribute), true)) continue;
                    foreach (ISystemService service in services)
                        if (field.FieldType.IsInstanceOfType(service)) { field.SetValue(target, service); break; }
                }
        }
    }

    /// <summary>Once the kernel is loaded, its [Inject] fields are filled and KernelLoaded is called.</summary>
    public class uFrameComponent : MonoBehaviour
    {
        IEnumerator Start()
        {
            while (!uFrameKernel.IsKernelLoaded) yield return null;
            uFrameKernel.Inject(this);
            KernelLoaded();
        }

        public virtual void KernelLoaded() { }
    }
}
