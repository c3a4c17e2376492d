using System;
using UnityEngine;

namespace Match3
{
    /// <summary>
    /// Initialize creates the materials and Free releases them; Hide starts the hiding, and
    /// SlotsAreHidden tells the caller when Free can run without cutting off what is still on
    /// screen.
    /// </summary>
    public interface ISlotsBlickMaterialHolder
    {
        /// <summary>
        /// Событие того, что материал больше не нужен для отображения, можно высвобождать ресурсы и прочее
        /// </summary>
        event EventHandler SlotsAreHidden;
        
        /// <summary>
        /// Инициализация, создание используемых объектов (материалов и т.д.)
        /// </summary>
        void Initialize();
        
        /// <summary>
        /// очистка ресурсов
        /// </summary>
        void Free();
        
        /// <summary>
        /// Вызывается для того, чтобы метериал и все объекты связанные с ним исчезли
        /// </summary>
        void Hide();
    }
}
