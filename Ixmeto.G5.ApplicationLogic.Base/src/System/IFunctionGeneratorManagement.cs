using Ixmeto.G5.Common;
using System;
using System.Collections.Generic;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// This interface defines methods for function generator management.
    /// </summary>
    /// <remarks>
    /// Function generator sequences can be stored and loaded on / from the device. Every sequence has three attributes:  
    /// - A number identifying the sequence  
    /// - A name  
    /// - A time stamp (as a counter value).  
    ///   
    /// Typical sequences are created and / or modified using the function generator. 
    /// However, they can also be created, modified or stored with an API using the function generator block configuration 
    /// (\ref IFunctionGeneratorBlockConfiguration) if changes to the function struct (\ref Ixmeto::G5::Common::FunctionGenerator) 
    /// are stored.    
    /// The function generator sequId = 0 is implicitly created and used as temporary store for the configured functions. 
    /// It is physically not accessible, but can be loaded to the device for execution (e.g. use in its configuration). 
    /// The function generator sequence mode temporary configuration block can be used if intermediate results shall not be stored.   
    /// As soon as a sequence is loaded from the device into temporary function memory, it is the same as the sequence id = 0. 
    /// This includes the sequence name and the time stamp. 
    /// Please, note that the function generator sequence mode temporary configuration block differs from this 
    /// (please refer to the description for details).    
    /// Currently, up to 256 sequences can be stored on the device.


    /// Auto load
    /// Via the GUI, it can be selected whether a sequence is automatically loaded when the device is turned on.  
    /// Attention:   
    /// - The automatic loading can not fall into a scheduled trigger. 
    /// - Auto load is not supported for the service load.  
    /// The auto load state is stored individually in the different configurations ("non volatile"), but not in the sequence 
    /// itself. It is possible that different auto load sequences are loaded for the different configuration when the 
    /// Control Card changes from one configuration in Standby to another configuration. 
    /// Please note that, on the other hand, the configuration itself is saved within the sequence.  
    ///     
    /// Returning & deleting sequences
    /// The sequences on the device can be queried for information chain-like. This information is stored in 
    /// Ixmeto::G5::Common::SequenceInformation. in
    /// order to avoid memory management issues all "memory mass" contents have to be copied to "user space" using a copy 
    /// constructor - and this copy has to be deleted when it is not needed anymore. In addition, the chaining is implemented 
    /// with a pointer to a "my next" element, which has also to be deleted recursively from one to the next. This is done in 
    /// the method Ixmeto::G5::Common::ContainerBase::pHeadFirst() "Delete"-Methods.  
    /// Possible pitfalls have to be kept in mind, e.g. cyclic graphs for the connection between one element to another. If 
    /// this happens, the method Ixmeto::G5::Common::ContainerBase::pHeadFirst() "Delete"-Methods will run infinitely. 
    /// On the other hand, a deletion using data types that are not implemented might remain some superfluous memory 
    /// objects.  
    /// The same procedure is applied for sequence and service version numbers.  
    /// </remarks>
    public interface IFunctionGeneratorManagement
    {
        /// <summary>
        /// Get the number of the selected sequence.        
        /// This is always the second last element of the sequence information. Via the GUI (Function Generator -> [P]), it can 
        /// be said that the sequence is automatically loaded when the device is turned on.  
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns>Sequence number</returns>
        uint GetSequenceNumber(byte callerId = 0);

        /// <summary>
        /// Set the number of the selected sequence. 
        /// </summary>
        /// <param name="number">The number of the sequence</param>
        /// <param name="callerId"></param>
        /// <returns>true on success</returns>
        bool SetSequenceNumber(uint number, byte callerId = 0);

        /// <summary>
        /// Get name of the selected sequence.        
        /// Every sequence has a modifiable name. In addition, every sequence has a valid name for the first implementation 
        /// ("Default"), which cannot be changed.  
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns>Name of the selected sequence</returns>
        string GetSequenceName(byte callerId = 0);

        /// <summary>
        /// Set name of the selected sequence.    
        /// Every sequence has a modifiable name. In addition, every sequence has a valid name for the first implementation 
        /// ("Default"), which cannot be changed.  
        /// </summary>
        /// <param name="name">A STL name</param>
        /// <param name="callerId"></param>
        /// <returns>true when the name was accepted.</returns>
        bool SetSequenceName(string name, byte callerId = 0);

        /// <summary>
        /// @brief Get the time stamp of the selected sequence.        
        /// Every sequence has a time stamp representing the last saving time. 
        /// In addition, every sequence has a valid name for the first implementation ("Default" as above).  
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns>Time stamp</returns>
        ulong GetSequenceTimeStamp(byte callerId = 0);

        /// <summary>
        /// @brief Save the sequence.        
        /// This stores all the function generator information associated with the sequence in the "memory mass", including the 
        /// time stamp. 
        /// If the time stamp exceeds the maximum time stamp value, it it resets before the sequence is saved. 
        /// There are some restrictions: 
        /// - Sequence over ride can be ignored on consent  
        ///  
        /// The following scenarios are possible when storing sequences on the device: 
        /// -Sequence number == new one 
        ///  the new name will be set, make new time stamp, save it 
        /// -Sequence number == existing one 
        ///  the existing name is kept, the time stamp is increased 0 the new one is saved: 
        /// - Exceptional cases (no consent or running functions) 
        /// - not enough memory 
        /// - wrong sequence number (e.g. 0, not present)  
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns></returns>
        bool StoreSequence(byte callerId = 0);

        /// <summary>
        /// Get the sequence number for the auto load function.
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns>Number of the sequence for the auto load function.</returns>
        int GetAutoLoadSequenceNumber(byte callerId = 0);

        /// <summary>
        /// Set the sequence number for the auto load function. 
        /// </summary>
        /// <param name="sequenceNumber">Selection of the auto load sequence</param>
        /// <param name="callerId"></param>
        /// <returns>true when the sequence number has been accepted.</returns>
        bool SetAutoLoadSequenceNumber(int sequenceNumber, byte callerId = 0);

        /// <summary>
        /// Delete specified sequence.
        /// Delete the sequence with the given number from memory (and all information which may be associated with the 
        /// sequence). 
        /// </summary>
        /// <param name="sequenceNumber">The sequence to delete</param>
        /// <param name="callerId"></param>
        /// <returns>true when it works</returns>
        bool DeleteSequence(uint sequenceNumber, byte callerId = 0);

        /// <summary>
        /// Loads a specified sequence
        /// Loads the sequence with the given number into the function generator. This affects the sequence 0 variables and is 
        /// thus the same as if the sequence had been loaded manually. 
        /// （PartInjection and Autoload will be invalidated）
        /// </summary>
        /// <param name="sequenceNumber">The sequence to load</param>
        /// <param name="callerId"></param>
        /// <returns>true when it works. False on inappropriate sequence numbers or if the function generator is running</returns>
        bool LoadSequence(uint sequenceNumber, byte callerId = 0);


        /// Support methods for sequence information management

        /// <summary>
        /// Retrieves sequence information list.
        /// Returns a list of sequence numbers and associated names from the currently used configuration.
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns>List of sequence numbers and associated names</returns>
        IList<ISequenceInformation> GetSequenceInformationList(byte callerId = 0);

        /// <summary>
        /// Retrieves number of sequences
        /// Returns the number of sequences in the list
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns>number of sequences</returns>
        uint GetNumberOfSequences(byte callerId = 0);

        /// <summary>
        /// Retrieve version
        /// Gets the version of the function generator as <major,minor,patch>
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns>version <major, minor, patch></returns>
        Version GetSequenceVersion(byte callerId = 0);
    }
}
