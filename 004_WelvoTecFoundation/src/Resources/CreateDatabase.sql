-- Schema of a profiling database (format version 2, ProfilerDatabase.LibraryFormatVersion).
-- Ids that the writers assign are integer primary keys (row ids); foreign keys are not enforced.

create table Headers (
    Name text primary key not null,
    Value
);

create table Blobs (
    Id integer primary key,
    Data blob not null
);

create table Processes (
    Id integer primary key,
    SystemProcessId integer not null,
    ExecutablePath text
);

create table Threads (
    Id integer primary key,
    ProcessId integer not null references Processes (Id),
    SystemThreadId integer not null,
    CreationTime integer not null,
    Name text
);

create index IX_Threads_ProcessId on Threads (ProcessId);

create table SymbolStores (
    Id integer primary key,
    Format integer not null,
    FileName text,
    FileBlobId integer references Blobs (Id)
);

create table Modules (
    Id integer primary key,
    FileName text,
    ModuleVersionId blob,
    Name text,
    PortableExecutableKinds integer,
    ImageFileMachine integer,
    BuiltForRuntimeVersion text,
    SymbolStoreId integer references SymbolStores (Id),
    AssemblyDefinitionMetadataId integer references Metadata (Id),
    FileBlobId integer references Blobs (Id)
);

create table Metadata (
    Id integer primary key,
    ModuleId integer not null references Modules (Id),
    Token integer not null,
    Data blob not null,
    unique (ModuleId, Token)
);

create table Types (
    Id integer primary key,
    BaseTypeId integer references Types (Id),
    TypeDefinitionMetadataId integer not null references Metadata (Id)
);

create table Methods (
    Id integer primary key,
    DeclaringTypeId integer not null references Types (Id),
    MethodDefinitionMetadataId integer not null references Metadata (Id)
);

create table TypeInstances (
    Id integer primary key,
    TypeDefinitionMetadataId integer not null references Metadata (Id)
);

create table TypeInstanceArguments (
    Id integer primary key,
    ParentTypeInstanceId integer not null references TypeInstances (Id),
    Position integer not null,
    ArgumentTypeInstanceId integer not null references TypeInstances (Id)
);

create table ExceptionDescriptions (
    Id integer primary key,
    TypeInstanceId integer references TypeInstances (Id),
    Message text
);

create table CallTreeNodes (
    Id integer primary key,
    ParentId integer references CallTreeNodes (Id),
    CallType integer not null,
    CallData integer not null
);

create index IX_CallTreeNodes_ParentId on CallTreeNodes (ParentId, CallType, CallData);
create index IX_CallTreeNodes_CallType on CallTreeNodes (CallType, CallData);

create table Snapshots (
    Id integer primary key,
    ThreadId integer not null references Threads (Id),
    Time integer not null,
    ProfiledCpuTime integer not null,
    ProfiledBlockingTime integer not null,
    UnprofiledCpuTime integer not null,
    UnprofiledBlockingTime integer not null,
    ProfiledExceptionThrowCount integer not null,
    UnprofiledExceptionThrowCount integer not null
);

create index IX_Snapshots_ThreadId on Snapshots (ThreadId, Time);

create table CallTreeStatistics (
    CallTreeNodeId integer not null references CallTreeNodes (Id),
    ThreadId integer not null references Threads (Id),
    SnapshotTime integer not null,
    EnterCount integer not null,
    LeaveCount integer not null,
    ElapsedCpuTime integer not null,
    ElapsedBlockingTime integer not null
);

create index IX_CallTreeStatistics on CallTreeStatistics (CallTreeNodeId, ThreadId, SnapshotTime);
create index IX_CallTreeStatistics_ThreadId on CallTreeStatistics (ThreadId, SnapshotTime);

create table CallTreeExceptionStatistics (
    CallTreeNodeId integer not null references CallTreeNodes (Id),
    ExceptionDescriptionId integer not null references ExceptionDescriptions (Id),
    ThreadId integer not null references Threads (Id),
    SnapshotTime integer not null,
    ThrowCount integer not null
);

create index IX_CallTreeExceptionStatistics on CallTreeExceptionStatistics (CallTreeNodeId, ExceptionDescriptionId, ThreadId, SnapshotTime);
create index IX_CallTreeExceptionStatistics_ThreadId on CallTreeExceptionStatistics (ThreadId, SnapshotTime);

create table ILStatistics (
    MethodId integer not null references Methods (Id),
    Offset integer not null,
    PreviousOffset integer not null,
    ThreadId integer not null references Threads (Id),
    SnapshotTime integer not null,
    EnterCount integer not null,
    ElapsedCpuTime integer not null,
    ElapsedBlockingTime integer not null
);

create index IX_ILStatistics on ILStatistics (MethodId, Offset, PreviousOffset, ThreadId, SnapshotTime);
