#!/usr/bin/env bash
# Stand-in for the LAN between the sender and the agents: a network namespace "renvilor" whose
# veth card v0 holds 127.0.0.2/8, so the programs inside it take 127.0.0.2 as their own address.
set -eu
ip netns list | grep -qw renvilor && exit 0
ip netns add renvilor
ip netns exec renvilor ip link set lo up
ip netns exec renvilor ip link add v0 type veth peer name v1
ip netns exec renvilor ip addr add 127.0.0.2/8 dev v0
ip netns exec renvilor ip link set v0 up
ip netns exec renvilor ip link set v1 up
