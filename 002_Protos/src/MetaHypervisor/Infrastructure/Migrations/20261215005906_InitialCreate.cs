/*
 * Builds the full SQLite schema for the MetaHypervisor database in one step, and Down removes it
 * again. Up creates the standalone tables first, then the network tables that hang off a card,
 * then the indexes. Tables that reference another are created after it, and Down drops them in the
 * opposite order, so no foreign key ever points at a missing table. Column types follow SQLite
 * storage classes: booleans as INTEGER 0 or 1, dates and Guids as TEXT, doubles as REAL.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace MetaHypervisor.Infrastructure.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Holds one row per CPU, keyed by the CpuId the application supplies, since no
            // autoincrement is configured. Threshold, IsWaitReboot and both times carry database
            // defaults that apply only when an insert leaves the column out: 60.0, false, and the
            // current UTC time from SQLite's datetime() as "YYYY-MM-DD HH:MM:SS" text. UpdateTime
            // gets that value once at insert, and nothing in this schema refreshes it on later
            // updates.
            migrationBuilder.CreateTable(
                name: "CpuCoreConfigs",
                columns: table => new
                {
                    CpuId = table.Column<int>(type: "INTEGER", nullable: false),
                    IsRuntime = table.Column<bool>(type: "INTEGER", nullable: false),
                    Threshold = table.Column<double>(type: "REAL", nullable: false, defaultValue: 60.0),
                    CreateTime = table.Column<DateTime>(type: "TEXT", nullable: false, defaultValueSql: "datetime()"),
                    UpdateTime = table.Column<DateTime>(type: "TEXT", nullable: false, defaultValueSql: "datetime()"),
                    IsWaitReboot = table.Column<bool>(type: "INTEGER", nullable: false, defaultValue: false)
                },
                constraints: table =>
                {
                    // With CpuId as primary key there is at most one configuration row per CPU;
                    // inserting a second row for the same id fails with a constraint error.
                    table.PrimaryKey("PK_CpuCoreConfigs", x => x.CpuId);
                });

            // Disk rows are keyed by a text Id that the application gives. Every descriptive
            // column is required, so each needs some value rather than null. Size is an unsigned
            // 64-bit property stored in a SQLite INTEGER column.
            migrationBuilder.CreateTable(
                name: "DiskInfos",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false),
                    Size = table.Column<ulong>(type: "INTEGER", nullable: false),
                    Mode = table.Column<string>(type: "TEXT", nullable: false),
                    Vendor = table.Column<string>(type: "TEXT", nullable: false),
                    Description = table.Column<string>(type: "TEXT", nullable: false),
                    Version = table.Column<string>(type: "TEXT", nullable: false),
                    SerialNumber = table.Column<string>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_DiskInfos", x => x.Id);
                });

            // Memory sizing rows are keyed by a Guid stored as text. All sizes are required REAL
            // columns, and the two flags are stored as integers.
            migrationBuilder.CreateTable(
                name: "MemoryInfos",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    TotalSize = table.Column<double>(type: "REAL", nullable: false),
                    RealDomainDefaultSize = table.Column<double>(type: "REAL", nullable: false),
                    RealDomainMinSize = table.Column<double>(type: "REAL", nullable: false),
                    NonRealDomainMinSize = table.Column<double>(type: "REAL", nullable: false),
                    RealTimeSize = table.Column<double>(type: "REAL", nullable: false),
                    IsWaitReboot = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsInitConfig = table.Column<bool>(type: "INTEGER", nullable: false),
                    Type = table.Column<string>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MemoryInfos", x => x.Id);
                });

            // Message rows are keyed by a Guid. MesType, an enum in the DTOs, is stored as its
            // number, so renumbering its members would change what existing rows mean.
            // LastMonitorCycleValue and Threshold declare decimal(18,3), but SQLite uses the
            // declared type only to pick NUMERIC affinity. Doubles are therefore stored at full
            // precision, not rounded to three decimals.
            migrationBuilder.CreateTable(
                name: "Mes",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    LastMonitorCycleValue = table.Column<double>(type: "decimal(18,3)", nullable: false),
                    ChTitle = table.Column<string>(type: "TEXT", nullable: false),
                    EnTitle = table.Column<string>(type: "TEXT", nullable: false),
                    MonitorTarget = table.Column<int>(type: "INTEGER", nullable: false),
                    MesType = table.Column<int>(type: "INTEGER", nullable: false),
                    IsRead = table.Column<bool>(type: "INTEGER", nullable: false),
                    DataTime = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreateTime = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdateTime = table.Column<DateTime>(type: "TEXT", nullable: true),
                    MesFrom = table.Column<int>(type: "INTEGER", nullable: false),
                    MonitorCycle = table.Column<int>(type: "INTEGER", nullable: false),
                    Threshold = table.Column<double>(type: "decimal(18,3)", nullable: false),
                    Rule = table.Column<int>(type: "INTEGER", nullable: false),
                    Data = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // Only Id is unique; the title columns get non-unique indexes further down.
                    table.PrimaryKey("PK_Mes", x => x.Id);
                });

            // Push settings are keyed by an int Id the application assigns, since no autoincrement
            // is set. Nothing makes MesType unique here, so two rows for the same message type can
            // coexist.
            migrationBuilder.CreateTable(
                name: "MesPushConfigs",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false),
                    MesType = table.Column<int>(type: "INTEGER", nullable: false),
                    IsInStation = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsEmail = table.Column<bool>(type: "INTEGER", nullable: false),
                    Cycle = table.Column<int>(type: "INTEGER", nullable: false),
                    CreateTime = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdateTime = table.Column<DateTime>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MesPushConfigs", x => x.Id);
                });

            // Has the same columns as Mes plus a nullable ReadTime; unlike Mes, no title indexes
            // are created for it.
            migrationBuilder.CreateTable(
                name: "MesPushData",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    LastMonitorCycleValue = table.Column<double>(type: "decimal(18,3)", nullable: false),
                    ChTitle = table.Column<string>(type: "TEXT", nullable: false),
                    EnTitle = table.Column<string>(type: "TEXT", nullable: false),
                    MonitorTarget = table.Column<int>(type: "INTEGER", nullable: false),
                    MesType = table.Column<int>(type: "INTEGER", nullable: false),
                    IsRead = table.Column<bool>(type: "INTEGER", nullable: false),
                    DataTime = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreateTime = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdateTime = table.Column<DateTime>(type: "TEXT", nullable: true),
                    ReadTime = table.Column<DateTime>(type: "TEXT", nullable: true),
                    MesFrom = table.Column<int>(type: "INTEGER", nullable: false),
                    MonitorCycle = table.Column<int>(type: "INTEGER", nullable: false),
                    Threshold = table.Column<double>(type: "decimal(18,3)", nullable: false),
                    Rule = table.Column<int>(type: "INTEGER", nullable: false),
                    Data = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MesPushData", x => x.Id);
                });

            // Network cards are keyed by Name and act as the principal for the Ethercat and IPv4
            // tables below, so this table must exist before they are created. The maxLength of 20
            // on Name and MacAddress is recorded for the model only. The column type stays TEXT
            // and SQLite enforces no length, so longer values are stored unless other code rejects
            // them.
            migrationBuilder.CreateTable(
                name: "NetworkCardConfig",
                columns: table => new
                {
                    Name = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    DisplayName = table.Column<string>(type: "TEXT", nullable: false),
                    MacAddress = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    Status = table.Column<int>(type: "INTEGER", nullable: false),
                    DevicePath = table.Column<string>(type: "TEXT", nullable: true),
                    IsPassThrough = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsInternalDevice = table.Column<bool>(type: "INTEGER", nullable: false),
                    Key = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_NetworkCardConfig", x => x.Name);
                });

            // PCIe device settings are keyed by a text Key, and every column is required.
            migrationBuilder.CreateTable(
                name: "PcieSettings",
                columns: table => new
                {
                    Key = table.Column<string>(type: "TEXT", nullable: false),
                    PciePath = table.Column<string>(type: "TEXT", nullable: false),
                    DeviceId = table.Column<string>(type: "TEXT", nullable: false),
                    DeviceDescription = table.Column<string>(type: "TEXT", nullable: false),
                    IsPassthrough = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PcieSettings", x => x.Key);
                });

            // Product data is keyed by its Uuid string, so a second row with the same Uuid is
            // rejected.
            migrationBuilder.CreateTable(
                name: "ProductInfos",
                columns: table => new
                {
                    Uuid = table.Column<string>(type: "TEXT", nullable: false),
                    Family = table.Column<string>(type: "TEXT", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: false),
                    SerialNumber = table.Column<string>(type: "TEXT", nullable: false),
                    Sku = table.Column<string>(type: "TEXT", nullable: false),
                    Version = table.Column<string>(type: "TEXT", nullable: false),
                    Vendor = table.Column<string>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ProductInfos", x => x.Uuid);
                });

            // Refresh tokens are keyed by Guid. Token is required and indexed below but not
            // unique, so the database itself accepts two rows with the same token. ExpiryDate is
            // text, so comparing it in SQL compares strings, which follows time order only while
            // every value uses the same format.
            migrationBuilder.CreateTable(
                name: "RefreshTokens",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: false),
                    Role = table.Column<string>(type: "TEXT", nullable: false),
                    Token = table.Column<string>(type: "TEXT", nullable: false),
                    CreateTime = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UpdateTime = table.Column<DateTime>(type: "TEXT", nullable: true),
                    ExpiryDate = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsUsed = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_RefreshTokens", x => x.Id);
                });

            // Serial port rows are keyed by a text Id; Key and Type may be null, but InitStatus
            // may not.
            migrationBuilder.CreateTable(
                name: "SerialPortInfos",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false),
                    Key = table.Column<string>(type: "TEXT", nullable: true),
                    Type = table.Column<string>(type: "TEXT", nullable: true),
                    InitStatus = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SerialPortInfos", x => x.Id);
                });

            // System settings are keyed by a text Id. The CPU columns are the only nullable ones,
            // so a row can be written before the CPU details are known.
            migrationBuilder.CreateTable(
                name: "SystemSetting",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false),
                    NeedInitialize = table.Column<bool>(type: "INTEGER", nullable: false),
                    MachineType = table.Column<string>(type: "TEXT", nullable: false),
                    ProductName = table.Column<string>(type: "TEXT", nullable: false),
                    HostName = table.Column<string>(type: "TEXT", nullable: false),
                    CpuModelName = table.Column<string>(type: "TEXT", nullable: true),
                    CpuFrequency = table.Column<string>(type: "TEXT", nullable: true),
                    CpuCount = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SystemSetting", x => x.Id);
                });

            // Created after NetworkCardConfig because its key references that table.
            migrationBuilder.CreateTable(
                name: "EthercatConfigs",
                columns: table => new
                {
                    Name = table.Column<string>(type: "TEXT", nullable: false),
                    Status = table.Column<bool>(type: "INTEGER", nullable: false),
                    Bind = table.Column<string>(type: "TEXT", nullable: false),
                    CacheValue = table.Column<string>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // Name is both the primary and the foreign key, so each card has at most one
                    // Ethercat row, and that row must name an existing card.
                    table.PrimaryKey("PK_EthercatConfigs", x => x.Name);
                    // Cascade means that deleting a card row also deletes its Ethercat row.
                    table.ForeignKey(
                        name: "FK_EthercatConfigs_NetworkCardConfig_Name",
                        column: x => x.Name,
                        principalTable: "NetworkCardConfig",
                        principalColumn: "Name",
                        onDelete: ReferentialAction.Cascade);
                });

            // Holds one IPv4 configuration per card, sharing the card's Name as its key. Gateway's
            // 20-character limit lives in the model only, and Mode is stored as a number.
            migrationBuilder.CreateTable(
                name: "IpV4AddressConfigs",
                columns: table => new
                {
                    Name = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    Gateway = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    Mode = table.Column<int>(type: "INTEGER", nullable: false),
                    Dns = table.Column<string>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_IpV4AddressConfigs", x => x.Name);
                    // This table cascades from the card, and IpAddress and Router cascade from it.
                    // Deleting a card therefore removes its IPv4 settings, addresses and routes in
                    // one delete.
                    table.ForeignKey(
                        name: "FK_IpV4AddressConfigs_NetworkCardConfig_Name",
                        column: x => x.Name,
                        principalTable: "NetworkCardConfig",
                        principalColumn: "Name",
                        onDelete: ReferentialAction.Cascade);
                });

            // Addresses hang off an IPv4 configuration, and unlike the tables above their Name is
            // not the key. One configuration can therefore own many addresses, each with its own
            // text Id.
            migrationBuilder.CreateTable(
                name: "IpAddress",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false),
                    Name = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    Address = table.Column<string>(type: "TEXT", maxLength: 30, nullable: false),
                    Netmask = table.Column<string>(type: "TEXT", maxLength: 30, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_IpAddress", x => x.Id);
                    // Deleting the owning IPv4 row deletes its addresses.
                    table.ForeignKey(
                        name: "FK_IpAddress_IpV4AddressConfigs_Name",
                        column: x => x.Name,
                        principalTable: "IpV4AddressConfigs",
                        principalColumn: "Name",
                        onDelete: ReferentialAction.Cascade);
                });

            // Routes follow the same many-per-configuration pattern as IpAddress; Point is a
            // required integer, and the address fields carry no length limit.
            migrationBuilder.CreateTable(
                name: "Router",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false),
                    Name = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    Address = table.Column<string>(type: "TEXT", nullable: false),
                    NetMask = table.Column<string>(type: "TEXT", nullable: false),
                    GateWay = table.Column<string>(type: "TEXT", nullable: false),
                    Point = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Router", x => x.Id);
                    // Cascades as for IpAddress, so routes never outlive their IPv4 configuration.
                    table.ForeignKey(
                        name: "FK_Router_IpV4AddressConfigs_Name",
                        column: x => x.Name,
                        principalTable: "IpV4AddressConfigs",
                        principalColumn: "Name",
                        onDelete: ReferentialAction.Cascade);
                });

            // The indexes on the Name foreign keys speed up looking up a configuration's addresses
            // and routes, and the cascade deletes; they are not unique.
            migrationBuilder.CreateIndex(
                name: "IX_IpAddress_Name",
                table: "IpAddress",
                column: "Name");

            // The title indexes on Mes are not unique, so two messages may share a title.
            migrationBuilder.CreateIndex(
                name: "IX_Mes_ChTitle",
                table: "Mes",
                column: "ChTitle");

            migrationBuilder.CreateIndex(
                name: "IX_Mes_EnTitle",
                table: "Mes",
                column: "EnTitle");

            // Speeds up lookup by token string; duplicate tokens are still allowed.
            migrationBuilder.CreateIndex(
                name: "IX_RefreshTokens_Token",
                table: "RefreshTokens",
                column: "Token");

            migrationBuilder.CreateIndex(
                name: "IX_Router_Name",
                table: "Router",
                column: "Name");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Drops tables that nothing references first. EthercatConfigs, IpAddress and Router go
            // before IpV4AddressConfigs, which goes before NetworkCardConfig, so no drop removes a
            // table that is still referenced. Each index is removed with its table, so none is
            // dropped separately.
            migrationBuilder.DropTable(
                name: "CpuCoreConfigs");

            migrationBuilder.DropTable(
                name: "DiskInfos");

            migrationBuilder.DropTable(
                name: "EthercatConfigs");

            migrationBuilder.DropTable(
                name: "IpAddress");

            migrationBuilder.DropTable(
                name: "MemoryInfos");

            migrationBuilder.DropTable(
                name: "Mes");

            migrationBuilder.DropTable(
                name: "MesPushConfigs");

            migrationBuilder.DropTable(
                name: "MesPushData");

            migrationBuilder.DropTable(
                name: "PcieSettings");

            migrationBuilder.DropTable(
                name: "ProductInfos");

            migrationBuilder.DropTable(
                name: "RefreshTokens");

            migrationBuilder.DropTable(
                name: "Router");

            migrationBuilder.DropTable(
                name: "SerialPortInfos");

            migrationBuilder.DropTable(
                name: "SystemSetting");

            // Dropped only after IpAddress and Router, the tables that reference it.
            migrationBuilder.DropTable(
                name: "IpV4AddressConfigs");

            // Dropped last, because EthercatConfigs and IpV4AddressConfigs reference it.
            migrationBuilder.DropTable(
                name: "NetworkCardConfig");
        }
    }
}
